/*
 * Author returned by GetUserInfo: a name and the avatar URL under the JSON key "48", which
 * JsonProperty maps because a C# name can't start with a digit.
 */
using Newtonsoft.Json;

namespace Elvirix.Models.Users
{
    public class UserInfo
    {
        public string name { get; set; }
        public AvatarUrls avatar_urls { get; set; }
    }

    public class AvatarUrls
    {
        [JsonProperty("48")]
        public string Avatar48 { get; set; }
    }
}
