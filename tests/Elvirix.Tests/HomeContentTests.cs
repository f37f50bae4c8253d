/*
 * Covers the content around the member: the home tab for members and guests, the news slider and
 * categories, promotions, the member benefits slides, FAQ and terms, notifications, the store
 * list, contact us and the language choice. StartAsGuest and StartOnProfileTab return a session
 * already past sign-in, each waiting for a tile that appears only once loading has finished. Taps
 * name images by file name and labels by their text; addresses opened outside the app are read
 * from Output as [open] lines, and in-app pages as [web: ...] entries. Base reads GlobalSettings
 * on each use because every session's server gets a new port.
 */
using System.Threading.Tasks;
using Xunit;

namespace Elvirix.Tests
{
    public class HomeContentTests
    {
        static string Base => GlobalSettings.ServerBaseUrl;

        static async Task<PhoneSession> StartAsGuest()
        {
            var phone = await PhoneSession.StartAsync();
            phone.Do("tap Continue as Guest");
            // The news tile appears once the guest home has loaded.
            phone.WaitFor("[image: news.png]");
            return phone;
        }

        static async Task<PhoneSession> StartOnProfileTab()
        {
            var phone = await PhoneSession.StartAsync();
            phone.SignIn();
            phone.Do("tab Profile");
            phone.WaitFor("Member Benefits");
            return phone;
        }

        [Fact]
        public async Task Home_tab_shows_the_first_card_with_vouchers_and_opens_cards_vouchers_and_social_pages()
        {
            await using var phone = await PhoneSession.StartAsync();
            phone.SignIn();
            // The voucher count appears once the home card has loaded, and a member must not see
            // the guest's Sign In Now tile.
            var screen = phone.WaitFor("Vouchers\n2");
            Assert.Contains("1250\n[image: blank.png]", screen);
            Assert.DoesNotContain("Sign In Now", screen);

            // The points value opens Membership and the voucher count opens My Vouchers, while the
            // three social icons open the shop's pages outside the app.
            phone.Do("tap 1250");
            phone.WaitFor("# Membership");
            phone.Do("back", "tap 2");
            phone.WaitFor("# My Vouchers");
            phone.Do("back", "tap fbmin.png", "tap igmin.png", "tap ytubemin.png");
            Assert.Contains("[open] https://www.facebook.com/shop.example\n[open] https://www.instagram.com/shop.example\n[open] https://www.youtube.com/shop.example", phone.Output);
        }

        [Fact]
        public async Task Guest_home_tab_opens_sign_in_the_slider_post_and_the_outlet_store_list()
        {
            await using var phone = await StartAsGuest();
            phone.Do("tap Sign In Now");
            // Sign In Now opens the sign-in page, recognised by the placeholder of its e-mail
            // entry.
            phone.WaitFor("[entry: (Your email)]");
            phone.Do("back");

            // The slider shows the latest news post first; a slide's tap opens its post's address.
            phone.Do("tap opening-hours-during-ramadan.png");
            phone.WaitFor("# Details\n[web: " + Base + "/opening-hours-during-ramadan/]");
            // The swipe moves the slider on to the next post before its image is tapped.
            phone.Do("back", "swipe next", "tap new-menu-for-2025.png");
            phone.WaitFor("# Details\n[web: " + Base + "/new-menu-for-2025/]");
            phone.Do("back", "tap outlet.png");
            phone.WaitFor("Sunway Pyramid");
        }

        [Fact]
        public async Task A_category_lists_its_posts_and_a_post_shows_title_image_content_author_and_photo()
        {
            await using var phone = await StartAsGuest();
            phone.Do("tap news.png");
            var screen = phone.WaitFor("# News\n- [image: opening-hours-during-ramadan.png]\n- [image: new-menu-for-2025.png]");
            // coffee-tasting-night is not in this category, so the News list leaves it out.
            Assert.DoesNotContain("coffee-tasting-night", screen);

            phone.Do("tap new-menu-for-2025.png");
            // The post page shows title, image, author and content, in that order.
            phone.WaitFor("# A new menu for 2025\n[image: new-menu-for-2025.png]\nMarketing Team\nTwelve new dishes arrive at every outlet this month.");
            // Tapping the post's image opens the full photo from the server's images folder.
            phone.Do("tap new-menu-for-2025.png");
            Assert.Contains("[photo] " + Base + "/images/new-menu-for-2025.png", phone.Output);

            // One tap on a tile opened one page: two steps back is home.
            phone.Do("back", "back");
            phone.WaitFor("tabs: [Home]");
        }

        [Fact]
        public async Task Promotion_tile_opens_the_promotion_slider_and_a_slide_its_post()
        {
            await using var phone = await StartAsGuest();
            phone.Do("tap promotion.png");
            // The promotion slider opens on its first post's image.
            phone.WaitFor("[image: buy-one-free-one-latte.png]");
            phone.Do("tap buy-one-free-one-latte.png");
            phone.WaitFor("[web: " + Base + "/buy-one-free-one-latte/]");
            phone.Do("back", "swipe next", "tap double-points-weekend.png");
            phone.WaitFor("[web: " + Base + "/double-points-weekend/]");
        }

        [Fact]
        public async Task Member_benefits_show_three_slides_with_done_on_the_last_and_done_or_skip_lead_home()
        {
            await using var phone = await StartOnProfileTab();
            phone.Do("tap Member Benefits");
            // The first slide offers Skip; the last one replaces NEXT with DONE and hides Skip.
            Assert.StartsWith("# OnBoardingGradientPage\n[button: Skip]", phone.WaitFor("Membership\nFree To Join"));
            Assert.Contains("Reward\nCollect point for every purchase, get E-Voucher and exclusive deal\n[button: NEXT]", phone.Do("tap NEXT"));
            var screen = phone.Do("tap NEXT");
            Assert.Contains("Announcement\nGet News, Offer and Promotion update here\n[button: DONE]", screen);
            Assert.DoesNotContain("Skip", screen);
            // A swipe moves the slides as NEXT does.
            Assert.Contains("[button: Skip]\n[image: transfer.png]", phone.Do("swipe back"));
            // DONE on the last slide leads home, and Skip on the first slide does the same.
            phone.Do("swipe next", "tap DONE");
            phone.WaitFor("tabs: [Home]");

            phone.Do("tab Profile", "tap Member Benefits", "tap Skip");
            phone.WaitFor("tabs: [Home]");
        }

        [Fact]
        public async Task FAQ_and_terms_open_their_web_pages()
        {
            await using var phone = await StartOnProfileTab();
            // Both open web pages inside the app, and back returns to the Profile tab between
            // them.
            Assert.Contains("[web: https://members.example/frequently-asked-question/]", phone.Do("tap FAQ"));
            Assert.Contains("[web: https://membership.example/terms-and-conditions/]", phone.Do("back", "tap Terms and Conditions"));
        }

        [Fact]
        public async Task Notifications_show_the_archive_in_the_inbox_tab_the_toolbar_and_the_profile_row()
        {
            // The same text is expected in each of the three places that show the notifications.
            const string archive = "Double points weekend\nEarn double points on every purchase this Saturday and Sunday.\n2025-02-25 09:00:00\nYour voucher is ready";
            await using var phone = await StartOnProfileTab();
            phone.Do("tab Inbox");
            phone.WaitFor(archive);
            // Notification is the toolbar item on the inbox tab.
            phone.Do("tap Notification");
            phone.WaitFor("# Notification Center\n" + archive);
            phone.Do("back", "tab Profile", "tap Notifications");
            phone.WaitFor("# Notification Center\n" + archive);
        }

        [Fact]
        public async Task Store_list_reloads_on_pull_and_opens_the_tapped_stores_addresses()
        {
            await using var phone = await PhoneSession.StartAsync();
            // The phone is offline when the tabs load, so the store list stays empty until a pull.
            var server = GlobalSettings.ServerBaseUrl;
            GlobalSettings.ServerBaseUrl = "http://127.0.0.1:9";
            phone.Do("tap Continue as Guest", "tab Contact Us");
            Assert.DoesNotContain("Mid Valley", phone.Screen);
            // A pull while still offline keeps the empty list.
            Assert.DoesNotContain("Mid Valley", phone.Do("pull"));
            Assert.DoesNotContain("[crash]", phone.Output);
            // Restoring the real server address lets the next pull load the stores.
            GlobalSettings.ServerBaseUrl = server;
            phone.Do("pull");
            // Each store shows address, phone, e-mail, WhatsApp and opening hours, joined here as
            // the screen shows them.
            phone.WaitFor("Mid Valley | Address | LG-012, Mid Valley Megamall, Lingkaran Syed Putra, 59200 Kuala Lumpur | Call | 0322820001 | Email | midvalley@example.com | Whatsapp | 0322820001 | Operation Hour | Monday to Saturday | Mon - Sat: 10:00 - 22:00 | Sunday | Sun: 10:00 - 21:00");

            phone.Do("tap 0356310002", "tap sunway@example.com", "tap Sunway Pyramid", "tap Whatsapp");
            // The map link carries the store's address as its destination, with commas as %2C and
            // slashes as %2F while spaces stay; WhatsApp opens with the store's number.
            Assert.Contains("[open] tel:0356310002\n[open] mailto:sunway@example.com\n[open] https://www.google.com/maps/dir/?api=1&destination=F1-45%2C Sunway Pyramid%2C Jalan PJS 11%2F15%2C 47500 Subang Jaya\n[open] whatsapp://send/?phone=0322820001", phone.Output);
        }

        [Fact]
        public async Task Contact_us_opens_the_shops_mail_phone_and_map()
        {
            await using var phone = await StartOnProfileTab();
            phone.Do("tap Contact Us", "tap info@sample-trading.example", "tap 000 000 0000", "tap Sample Trading");
            // Each tap opens one address outside the app, recorded in Output in tap order.
            Assert.Contains("[open] mailto:contact@shop.example\n[open] tel:+60000000000\n[open] https://www.google.com/maps/place/", phone.Output);
        }

        [Fact]
        public async Task Choosing_a_language_shows_the_pages_opened_after_it_in_that_language()
        {
            await using var phone = await StartOnProfileTab();
            // The language is picked in the settings combo box, and the notification page opened
            // afterwards shows its Malay title.
            phone.Do("tap Settings", "type LangListCombobox Malay", "back", "tap Notifications");
            phone.WaitFor("# Pusat Pemberitahuan");
            // Choosing English again brings back the English title.
            phone.Do("back", "tap Settings", "type LangListCombobox English", "back", "tap Notifications");
            phone.WaitFor("# Notification Center");
        }
    }
}
