/*
 * Tests the member card pages through PhoneSession: the first card with its codes and points, the
 * card list, the redemption PIN, the stamps and program pages, transactions, vouchers and changing
 * the card PIN. OpenMemberCard signs Alice in and waits until the card page shows its expiry, so
 * each test starts on a loaded card. Top reads the current page on the platform's UI thread, which
 * lets tests inspect images, label colours and view models that the screen text does not show.
 * Offline cases point ServerBaseUrl at an unreachable loopback address; StartAsync sets it again
 * for the next test.
 */
using System.Linq;
using System.Threading.Tasks;
using Elvirix.Services;
using FFImageLoading.Forms;
using Phone;
using Xamarin.Forms;
using Xunit;

namespace Elvirix.Tests
{
    public class CardTests
    {
        /// <summary>
        /// Alice's card number, and the encrypted PIN her redemption QR code carries before any
        /// change.
        /// </summary>
        const string AliceCard = "6001000000000017", AlicePinEnc = "UC9xpFi8HzFkcZeq84IkuUl1sdDMM5WcrPPKTDf0do8=";

        /// <summary>The page on top of the app's navigation.</summary>
        static Page Top => HeadlessPlatform.Invoke(() => ((FlyoutPage)Application.Current.MainPage).Detail.Navigation.NavigationStack.Last());

        /// <summary>
        /// The caller owns the returned session and disposes it with await using.
        /// </summary>
        static async Task<PhoneSession> OpenMemberCard()
        {
            var phone = await PhoneSession.StartAsync();
            phone.SignIn();
            phone.Do("tab Profile", "tap Member Card");
            // The expiry appears only once the card has loaded, so callers start on a bound card
            // page.
            phone.WaitFor("Exp 12/27");
            return phone;
        }

        [Fact]
        public async Task Member_card_shows_the_first_card_with_its_barcode_qr_code_and_points()
        {
            await using var phone = await OpenMemberCard();
            var screen = phone.WaitFor("1250");
            // The card number is drawn twice, as a Code128C barcode and as a QR code, beside the
            // member id.
            Assert.Contains("Exp 12/27 | [barcode Code128C: " + AliceCard + "]\n- [barcode QRCode: " + AliceCard + "] | Member ID", screen);
            // Image sources are not part of the screen text, so the page's CachedImage is looked
            // up in the view tree on the UI thread.
            var image = HeadlessPlatform.Invoke(() => Top.Descendants().OfType<CachedImage>().Select(i => i.Source).OfType<UriImageSource>().Single());
            Assert.EndsWith("/images/blank.png", image.Uri.ToString());

            // Offline, the card fails to load: the page stays open and unbound, and no spinner is left running.
            GlobalSettings.ServerBaseUrl = "http://127.0.0.1:9";
            screen = phone.Do("back", "tap Member Card");
            Assert.StartsWith("# Profile", screen);
            // No [busy] and no [crash] show that the failed load ended the busy state and its
            // error was handled.
            Assert.DoesNotContain("[busy]", screen);
            Assert.DoesNotContain("[crash]", phone.Output);
        }

        [Fact]
        public async Task My_cards_lists_the_members_cards_and_a_tap_opens_the_card()
        {
            await using var phone = await PhoneSession.StartAsync();
            phone.SignIn();
            phone.WaitFor("1250");
            phone.Do("tap Points");
            var screen = phone.WaitFor(AliceCard);
            Assert.Contains("WELCOME, Alice Tan", screen);
            Assert.Contains("Mobile No: 0123456789", screen);
            phone.Do("tap " + AliceCard);
            phone.WaitFor("[barcode Code128C: " + AliceCard + "]");
        }

        [Fact]
        public async Task Redemption_pin_shows_the_cards_encrypted_pin_as_a_qr_code()
        {
            await using var phone = await OpenMemberCard();
            Assert.Contains("[barcode QRCode: " + AlicePinEnc + "]", phone.Do("tap Redemption Pin"));
            phone.Do("tap Close");
            Assert.StartsWith("# Profile", phone.WaitFor("Exp 12/27"));
        }

        [Fact]
        public async Task Stamp_and_loyalty_pages_open_through_the_card_page_commands_that_no_tile_binds()
        {
            await using var phone = await OpenMemberCard();
            // The card page's view model comes from its BindingContext, so its stamp and program
            // commands can run although no tile binds them.
            var card = HeadlessPlatform.Invoke(() => (ViewModels.Navigation.MemberCardDetailViewModel)Top.BindingContext);
            // Commands run on the UI thread, as a tap would run them.
            HeadlessPlatform.Invoke(() => card.MyStampsCommand.Execute(null));
            Assert.Contains("Bakery Stamp Card\n7 of 8", phone.WaitFor("Free Gift: 1 free coffee"));
            phone.Do("back");
            HeadlessPlatform.Invoke(() => card.ViewProgramCommand.Execute(null));
            // The program command opens the rewards shop inside the app's web view.
            phone.WaitFor("[web: https://www.rewards-shop.example]");
        }

        [Fact]
        public async Task Transactions_show_invoice_value_coloured_by_sign_type_and_date()
        {
            await using var phone = await OpenMemberCard();
            phone.Do("tap Transaction History");
            var screen = phone.WaitFor("INV-09300");
            // Each transaction shows invoice, value, type and date in that order, and an icon
            // comes before the next one.
            Assert.Contains("INV-10045\n320\nPurchase\n2025-03-02 14:21\n[image: Icon.png]\nRDM-00871\n-500\nRedemption\n2025-02-20 11:05", screen);
            var colours = HeadlessPlatform.Invoke(() => Top.Descendants().OfType<Label>().Where(l => l.Text == "320" || l.Text == "-500").Select(l => l.TextColor).ToArray());
            // The positive 320 must use the app's Green resource and the negative -500 its Red
            // one; labels are compared in screen order.
            Assert.Equal(new[] { "Green", "Red" }.Select(k => (Color)Application.Current.Resources[k]), colours);
        }

        [Fact]
        public async Task Vouchers_show_their_dates_and_a_tap_shows_their_qr_codes()
        {
            await using var phone = await OpenMemberCard();
            phone.Do("tap My Vouchers");
            // Each voucher shows its valid-from and expiry dates under its value.
            Assert.Contains("RM10\nValid: 2025-03-01\nExpire: 2025-12-31", phone.WaitFor("RM25"));
            phone.Do("tap RM10");
            // A tap on RM10 opens a page showing the QR codes of both vouchers.
            Assert.Contains("[barcode QRCode: EV2025000101]", phone.WaitFor("[barcode QRCode: EV2025000102]"));
            phone.Do("tap Close");
            Assert.StartsWith("# My Vouchers", phone.Screen);

            // Before the first card has loaded, and when loading it fails offline, a tap on a voucher does nothing.
            var vouchers = HeadlessPlatform.Invoke(() => (ViewModels.Navigation.VoucherViewModel)Top.BindingContext);
            // Clearing the card and reloading it offline leaves the view model without a card, the
            // case where a voucher tap must do nothing.
            HeadlessPlatform.Invoke(() => vouchers.MyFirstCard = null);
            GlobalSettings.ServerBaseUrl = "http://127.0.0.1:9";
            // Awaited so that the failed load has finished before the tap.
            await HeadlessPlatform.Invoke(() => vouchers.GetFirstCard());
            var screen = phone.Do("tap RM10");
            Assert.StartsWith("# My Vouchers", screen);
            Assert.DoesNotContain("[busy]", screen);
            Assert.DoesNotContain("[crash]", phone.Output);
        }

        [Fact]
        public async Task Change_card_pin_checks_the_fields_and_the_server_keeps_the_new_pin()
        {
            await using var phone = await OpenMemberCard();
            var screen = phone.Do("tap Change Card Pin", "tap SUBMIT");
            Assert.Contains("PIN is required !", screen);
            Assert.Contains("Confirm PIN is required !", screen);
            screen = phone.Do("type New PIN 4321", "type Confirm New PIN 1234", "tap SUBMIT");
            // 4321 and 1234 differ, so only the mismatch error shows.
            Assert.Contains("The Confirm PIN must equal to the PIN !", screen);

            screen = phone.Do("type Confirm New PIN 4321", "tap SUBMIT");
            Assert.Contains("[alert] Info: Your Pin Successfully Changed", phone.Output);
            // A successful change closes the PIN page and returns to Profile.
            Assert.StartsWith("# Profile", screen);
            screen = phone.Do("back", "tap Member Card", "tap Redemption Pin");
            Assert.Contains("[barcode QRCode: ", screen);
            // The new PIN yields different QR content, so the old encrypted value must no longer
            // appear.
            Assert.DoesNotContain(AlicePinEnc, screen);

            // The session ends on the server (signed out elsewhere): the server refuses the change.
            phone.Do("tap Close", "tap Change Card Pin");
            // A second AuthenticationService logs the stored session out on the server while the
            // app's PIN page stays open.
            await new AuthenticationService(new RequestService(), null).Logout();
            screen = phone.Do("type New PIN 1111", "type Confirm New PIN 1111", "tap SUBMIT");
            Assert.Contains("[alert] Info: Invalid Pin", phone.Output);
            // The refused change leaves the user on the PIN page.
            Assert.StartsWith("# Change Card PIN", screen);
        }
    }
}
