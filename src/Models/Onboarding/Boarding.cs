/*
 * One onboarding slide: an image path, a header and body text.
 */
namespace Elvirix.Models.Onboarding
{
    public class Boarding
    {
        public string ImagePath { get; set; }
        public string Header { get; set; }
        public string Content { get; set; }
    }
}
