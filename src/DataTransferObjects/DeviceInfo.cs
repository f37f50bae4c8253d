/*
 * Holds a member id, a device token, a device id and an e-mail address together as one plain
 * object.
 */
namespace Elvirix
{
    public class DeviceInfo
    {
        public string MemberId { get; set; }
        public string Token { get; set; }
        public string DeviceId { get; set; }
        public string Email { get; set; }
    }
}
