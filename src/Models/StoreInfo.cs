/*
 * One store of the Contact Us list, with every field a string.
 * StoreLocationViewModel.OpenGetDirections escapes its Address into a Google Maps directions
 * request.
 */
namespace Elvirix.Models
{
    public class StoreInfo
    {
        public string slug { get; set; }
        public string Store_Name { get; set; }
        public string Address { get; set; }
        public string Telephone { get; set; }
        public string email { get; set; }
        public string Monday { get; set; }
        public string Sunday { get; set; }
        public string ImagePath { get; set; }
        public string DistanceStr { get; set; }
    }
}
