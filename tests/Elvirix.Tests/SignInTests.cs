using System.Threading.Tasks;
using Xunit;

namespace Elvirix.Tests
{
    public class SignInTests
    {
        [Fact]
        public async Task Seed_member_signs_in_and_sees_the_home_tab_with_points()
        {
            await using var phone = await PhoneSession.StartAsync();
            phone.SignIn();
            var screen = phone.WaitFor("1250");
            Assert.Contains("[Home]", screen);
        }
    }
}
