/*
 * Carries the IsSuccess flag inherited by the card, card-detail and voucher response models.
 */
namespace Elvirix.Models
{
    public class BaseResponseModel
    {
        public bool IsSuccess { get; set; }
    }
}
