/*
 * Drives the account flows end to end through PhoneSession. Each test starts a fresh app against
 * the in-process server, types and taps by visible labels, then checks the screen text, the Output
 * log of alerts and toasts, the stored settings and, through SentRequests, the HTTP bodies the app
 * posted. SentRequests hooks HttpClient's diagnostic events, so it has to exist before the
 * requests it should record, and it is disposed when the test ends. The last tests call helpers
 * and services directly to pin the rules behind the flows: the e-mail check, the one-day session
 * window and how RequestService maps response bodies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Elvirix.Helpers;
using Elvirix.Models;
using Elvirix.Services;
using Plugin.Settings;
using Xunit;

namespace Elvirix.Tests
{
    /// <summary>The account jobs (sign in, guest, sign up, forgot password, first sign-in, password, profile, log out) and the rules they rest on.</summary>
    public class AccountTests
    {
        [Fact]
        public async Task Sign_in_checks_its_fields_refuses_a_wrong_password_and_a_remembered_member_starts_at_home()
        {
            // await using disposes the session when the test ends: it waits for the phone to go
            // idle, then stops and disposes the server.
            await using var phone = await PhoneSession.StartAsync();
            // Created before the first tap, so the login and device requests below are recorded;
            // its using ends the diagnostic subscriptions when the test ends.
            using var sent = new SentRequests();
            var screen = phone.Do("tap Sign In");
            Assert.Contains("Email is required !", screen);
            Assert.Contains("Password is required !", screen);
            // Empty fields are refused on the page itself, so no login request reaches the server.
            Assert.Empty(sent.To("/api/login"));

            phone.Do("type Your email " + PhoneSession.AliceEmail, "type Password wrong", "tap Sign In");
            Assert.Contains("[alert] Info: Invalid Login", phone.Output);

            phone.Do("type Password " + PhoneSession.AlicePassword, "tap Remember me", "tap Sign In");
            // Waiting for 1250 rather than for the tabs makes sure the member's card had loaded
            // after the login.
            Assert.Contains("[Home]", phone.WaitFor("1250"));
            // Remember me keeps the e-mail and an encoded password in the settings, so the next
            // launch can sign in without the page.
            Assert.True(GlobalSettings.RememberMe);
            Assert.Equal(PhoneSession.AliceEmail, GlobalSettings.UserName);
            // The stored password must differ from the typed one and still be valid Base64, since
            // Convert.FromBase64String throws on anything else and fails the test.
            var stored = CrossSettings.Current.GetValueOrDefault("ElvirixPassword", "");
            Assert.NotEqual(PhoneSession.AlicePassword, stored);
            Assert.NotEmpty(Convert.FromBase64String(stored));
            // Exactly one device registration follows the login, carrying the member id and the
            // push token that StartAsync set.
            var device = Assert.Single(sent.To("/api/device/update"));
            Assert.Contains("\"MemberId\":\"M000001\"", device);
            Assert.Contains("\"Token\":\"test-push-token\"", device);

            // With a remembered, fresh session a relaunch goes straight to the tabs instead of the
            // sign-in page.
            phone.Launch();
            Assert.Contains("[Home]", phone.WaitFor("tabs:"));
            // A day later the stored session has run out: the next start asks to sign in.
            var session = GlobalSettings.UserInfo;
            // 25 hours back puts LoggedTime outside the one-day window that
            // AuthenticationHelpers.Valid checks (see the session test below), so the next launch
            // shows the sign-in page.
            session.LoggedTime = DateTime.Now.AddHours(-25);
            GlobalSettings.UserInfo = session;
            phone.Launch();
            phone.WaitFor("Forgot Password?");
            // The run-out session is still stored: a wrong password is refused all the same and frees the page.
            var outputBefore = phone.Output.Length;
            screen = phone.Do("type Your email " + PhoneSession.AliceEmail, "type Password wrong", "tap Sign In");
            Assert.Contains("[alert] Info: Invalid Login", phone.Output.Substring(outputBefore));
            // No [busy] marker means the page left its busy state after the refusal, so the
            // correct sign-in that follows can go ahead.
            Assert.DoesNotContain("[busy]", screen);
            phone.SignIn();
        }

        [Fact]
        public async Task Guest_sees_the_sign_in_tile_and_signing_in_from_the_profile_tab_returns_there()
        {
            await using var phone = await PhoneSession.StartAsync();
            // A guest reaches home without logging in, and home then offers the Sign In Now tile.
            phone.Do("tap Continue as Guest");
            Assert.Contains("[Home]", phone.WaitFor("Sign In Now"));

            phone.Do("tab Profile");
            phone.WaitFor("Forgot Password?");
            phone.SignIn();
            // Signing in from the Profile tab lands back on Profile, showing the member id, and
            // not on Home.
            Assert.Contains("[Profile]", phone.WaitFor("Member ID: M000001"));
        }

        [Fact]
        public async Task Sign_up_checks_the_form_and_creates_a_member_who_can_sign_in()
        {
            await using var phone = await PhoneSession.StartAsync();
            // The first tap opens sign-up from the sign-in page; the second submits the empty
            // form, which lists all six required-field errors at once.
            var screen = phone.Do("tap Sign Up", "tap Sign Up");
            foreach (var error in new[] { "Id No", "Fullname", "Password", "Email", "Birth date", "Mobile number" })
                Assert.Contains(error + " is required !", screen);
            // 12345 has five characters, one under the six-character minimum; an address with no @
            // fails the e-mail check tested further down.
            screen = phone.Do("type Email chris.example.com", "type Password 12345", "tap Sign Up");
            Assert.Contains("Email is invalid !", screen);
            Assert.Contains("The minimum password length is 6 !", screen);

            phone.Do("type IC / Passport No. 990101145678", "type Full Name Chris Wong", "type Password Chris#99",
                "type Email chris.wong@example.com", "type Mobile Number 0161234567", "type Birth date 1999-01-31",
                "tap I accept the terms and conditions", "tap Sign Up");
            Assert.Contains("[alert] Info: Please accept agreement !", phone.Output);
            // One more tap on the terms box and the same form is accepted.
            phone.Do("tap I accept the terms and conditions", "tap Sign Up");
            phone.WaitFor("Forgot Password?");
            // A successful sign-up returns to the sign-in page with a toast, and the new member
            // can then sign in with the chosen e-mail and password.
            Assert.Contains("[toast] Your account has been registered successfully !", phone.Output);

            phone.SignIn("chris.wong@example.com", "Chris#99");
            Assert.Contains("[Home]", phone.Screen);
        }

        [Fact]
        public async Task Forgot_password_needs_the_email_and_id_number_of_one_member()
        {
            await using var phone = await PhoneSession.StartAsync();
            phone.Do("tap Forgot Password?");
            phone.WaitFor("Retrieve Password");
            var screen = phone.Do("tap RETRIEVE");
            Assert.Contains("Email is required !", screen);
            Assert.Contains("Id No is required !", screen);

            // Ben's ID number with Alice's e-mail.
            phone.Do("type Your email " + PhoneSession.AliceEmail, "type ID No 850505105511", "tap RETRIEVE");
            Assert.Contains("[alert] Info: Invalid Email or Id No", phone.Output);
            // Only the ID number that goes with Alice's e-mail is accepted, so the pair must
            // belong to one member.
            phone.Do("type ID No 900101145678", "tap RETRIEVE");
            Assert.Contains("[alert] Info: Your password has been sent to your email", phone.Output);
            phone.WaitFor("Forgot Password?");
        }

        [Fact]
        public async Task First_sign_in_finds_the_members_emails_by_id_and_mobile_number_and_signs_in()
        {
            await using var phone = await PhoneSession.StartAsync();
            var screen = phone.Do("tap First Time Login", "tap SUBMIT");
            Assert.Contains("ID No is required !", screen);
            Assert.Contains("Mobile No is required !", screen);

            // The ID number with a mobile number not stored for it finds no e-mails; the member's
            // real mobile number then leads to the e-mail and password step.
            phone.Do("type ID No 900101145678", "type Mobile No 0100000000", "tap SUBMIT");
            Assert.Contains("[alert] Info: There is no emails associate with your Id No", phone.Output);
            phone.Do("type Mobile No 0123456789", "tap SUBMIT");
            phone.WaitFor("Select Email and Enter Password");
            phone.Do("type Email " + PhoneSession.AliceEmail, "type Password " + PhoneSession.AlicePassword, "tap SUBMIT");
            Assert.Contains("[Home]", phone.WaitFor("1250"));
        }

        [Fact]
        public async Task Change_password_checks_the_fields_and_only_the_new_password_signs_in_afterwards()
        {
            await using var phone = await PhoneSession.StartAsync();
            phone.SignIn();
            phone.Do("tab Profile", "tap Change Password");
            phone.WaitFor("Confirm New Password");
            var screen = phone.Do("tap SUBMIT");
            Assert.Contains("Password is required !", screen);
            Assert.Contains("Confirm Password is required !", screen);
            screen = phone.Do("type New Password abc", "type Confirm New Password abc", "tap SUBMIT");
            Assert.Contains("Minimum Password length is 6 !", screen);
            // Both values pass the length rule here, so only the mismatch error shows.
            screen = phone.Do("type New Password Alice#2025", "type Confirm New Password Alice#2026", "tap SUBMIT");
            Assert.Contains("The Confirm Password must equal to the Password !", screen);

            // The change returns to Profile; after logging out, the old password must be refused
            // and only the new one signs in.
            phone.Do("type Confirm New Password Alice#2025", "tap SUBMIT");
            Assert.Contains("[alert] Info: Your Password Successfully Changed", phone.Output);
            phone.WaitFor("Member ID: M000001");
            phone.Do("tap Logout");
            phone.WaitFor("Forgot Password?");
            phone.Do("type Your email " + PhoneSession.AliceEmail, "type Password " + PhoneSession.AlicePassword, "tap Sign In");
            Assert.Contains("[alert] Info: Invalid Login", phone.Output);
            phone.SignIn(PhoneSession.AliceEmail, "Alice#2025");
        }

        [Fact]
        public async Task My_profile_shows_the_servers_profile_and_keeps_edits_and_the_picked_birth_date()
        {
            await using var phone = await PhoneSession.StartAsync();
            // Ben may change his birth date.
            phone.SignIn("ben.lim@example.com", "Ben@5678");
            phone.Do("tab Profile", "tap My Profile");
            // The date picker shows the birth date the server holds, and the city Petaling Jaya
            // shows that the profile came from the server.
            Assert.Contains("[combo: 1985-05-05]", phone.WaitFor("Petaling Jaya"));
            // Both the typed city and the picked date are saved; reopening the page shows what the
            // server now keeps.
            phone.Do("type City Ipoh", "type Birth date 1990-02-03", "tap Save");
            Assert.Contains("[alert] Info: Your Profile Successfully Updated", phone.Output);

            phone.WaitFor("Member ID:");
            phone.Do("tap My Profile");
            Assert.Contains("[combo: 1990-02-03]", phone.WaitFor("Ipoh"));
        }

        [Fact]
        public async Task Log_out_closes_the_session_on_the_server_and_shows_the_sign_in_page()
        {
            await using var phone = await PhoneSession.StartAsync();
            using var sent = new SentRequests();
            phone.SignIn();
            // Signed in without Remember me: the device is registered under the e-mail just typed.
            Assert.Contains("\"Email\":\"" + PhoneSession.AliceEmail + "\"", Assert.Single(sent.To("/api/device/update")));
            // Kept so it can be put back after logout and used to call the server.
            var session = GlobalSettings.UserInfo;
            phone.Do("tab Profile", "tap Logout");
            phone.WaitFor("Forgot Password?");
            // Logout also clears the stored session on the phone.
            Assert.Null(GlobalSettings.UserInfo);
            // The sign-in page replaces the member's pages: back does not return to them.
            Assert.Equal("nothing to go back to", Phone.Screen.Do("back"));

            // Putting the old session back on the phone does not revive it: the server has closed
            // it, so a call that needs it fails.
            GlobalSettings.UserInfo = session;
            Assert.False((await new ElvirixService(new RequestService(), null).GetMyCards()).IsSuccess);
        }

        [Fact]
        public void Email_check_wants_one_at_sign_a_dotted_domain_and_no_spaces()
        {
            // Passes with one @ and a dotted domain; the four after it each break one rule: no @,
            // two @, no dot after the @, a space.
            Assert.True(ElvirixHelpers.CheckValidEmail("alice.tan@example.com"));
            Assert.False(ElvirixHelpers.CheckValidEmail("alice.tan.example.com"));
            Assert.False(ElvirixHelpers.CheckValidEmail("alice@tan@example.com"));
            Assert.False(ElvirixHelpers.CheckValidEmail("alice.tan@example"));
            Assert.False(ElvirixHelpers.CheckValidEmail("alice tan@example.com"));
        }

        [Fact]
        public async Task Session_is_valid_only_for_a_successful_login_younger_than_a_day_and_not_marked_expired()
        {
            await using var phone = await PhoneSession.StartAsync();
            // 23 hours old is inside the 24-hour window; 25 hours is outside it, and a failed
            // login is invalid whatever its time.
            var fresh = new LoginResult { LoginSuccess = true, LoggedTime = DateTime.Now.AddHours(-23) };
            Assert.True(AuthenticationHelpers.Valid(fresh));
            Assert.False(AuthenticationHelpers.Valid(new LoginResult { LoginSuccess = true, LoggedTime = DateTime.Now.AddHours(-25) }));
            Assert.False(AuthenticationHelpers.Valid(new LoginResult { LoginSuccess = false, LoggedTime = DateTime.Now }));
            // The expired flag outweighs an otherwise valid session.
            GlobalSettings.SessionExpired = true;
            Assert.False(AuthenticationHelpers.Valid(fresh));
            // With the flag set, a service built here also reports that no one is authenticated.
            Assert.False(new AuthenticationService(null, null).IsAuthenticated);
        }

        [Fact]
        public async Task Request_service_gives_a_string_result_as_the_raw_body_and_an_empty_body_as_null()
        {
            await using var phone = await PhoneSession.StartAsync();
            var requests = new RequestService();
            // With string as the result type, the caller gets the body as it came, JSON quotes
            // included, and not a decoded string.
            Assert.Equal("\"Device updated\"", await requests.PostAsync<DeviceInfo, string>(GlobalSettings.ServerBaseUrl + "/api/device/update", new DeviceInfo()));
            // An unknown WordPress author: 404 with no body.
            Assert.Null(await requests.GetAsync<Models.Users.UserInfo>(GlobalSettings.ServerBaseUrl + "/wp-json/wp/v2/users/999"));
        }

        /// <summary>What the app sends: address and body of each HTTP request, from HttpClient's diagnostic events.</summary>
        sealed class SentRequests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
        {
            /// <summary>
            /// Each entry holds the request address and its body, or null when the request has no
            /// content; it is locked because events can arrive on other threads.
            /// </summary>
            readonly List<(string Url, string Body)> _requests = new List<(string, string)>();
            /// <summary>
            /// Holds the AllListeners subscription and one subscription per HTTP listener, so
            /// Dispose can end them all.
            /// </summary>
            readonly List<IDisposable> _subscriptions = new List<IDisposable>();

            /// <summary>
            /// A subscriber to AllListeners is also told of listeners that already exist, so the
            /// HTTP listener is found even if HttpClient was used earlier.
            /// </summary>
            public SentRequests() => _subscriptions.Add(DiagnosticListener.AllListeners.Subscribe(this));

            /// <summary>The bodies sent to addresses that end with the path.</summary>
            public List<string> To(string path)
            {
                // Returns a copy taken under the lock, so callers can enumerate it while requests
                // keep arriving.
                lock (_requests)
                    return _requests.Where(r => r.Url.EndsWith(path)).Select(r => r.Body).ToList();
            }

            public void OnNext(DiagnosticListener listener)
            {
                // Only HttpClient's handler listener is followed; listeners from other sources are
                // ignored.
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    lock (_subscriptions)
                        _subscriptions.Add(listener.Subscribe(this));
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                // The Start event's payload gives its HttpRequestMessage only through a Request
                // property, so reflection reads it, and the body is read synchronously at that
                // moment.
                if (e.Key == "System.Net.Http.HttpRequestOut.Start" && e.Value?.GetType().GetProperty("Request")?.GetValue(e.Value) is HttpRequestMessage request)
                    lock (_requests)
                        _requests.Add((request.RequestUri.ToString(), request.Content?.ReadAsStringAsync().Result));
            }

            /// <summary>
            /// Ends every subscription, so requests from later tests are not recorded here.
            /// </summary>
            public void Dispose()
            {
                lock (_subscriptions)
                    _subscriptions.ForEach(s => s.Dispose());
            }

            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
    }
}
