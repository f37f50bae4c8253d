/*
 * One stamp balance entry read from the server's JSON, plus an image kept only inside the app.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Elvirix.Model
{
    public class Stamp2bal
    {
        public string Name { get; set; }
        public string Desc { get; set; }
        public string Img { get; set; }
        public int SB { get; set; }
        public int GCQty { get; set; }
        public string NG { get; set; }
        public string EndDate { get; set; }

        /// <summary>
        /// Newtonsoft skips this property, so it stays null after deserialising until the app
        /// assigns it.
        /// </summary>
        [JsonIgnore]
        public ImageSource StampImage { get; set; }
    }
}
