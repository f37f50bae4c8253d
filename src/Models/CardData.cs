/*
 * One card as received from the server, plus an image that is kept out of JSON.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Elvirix.Models
{
    public class CardData
    {
        public string CardNumber { get; set; }
        public string CardLogo { get; set; }
        public string CardExpiry { get; set; }
        public int PointBalance { get; set; }

        /// <summary>
        /// Never serialised or deserialised, so it stays null until the app assigns it.
        /// </summary>
        [JsonIgnore]
        public ImageSource CardImage { get; set; }
    }
}
