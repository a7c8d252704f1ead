/*
 * Runs the main window on a Ui thread against the local feed. It checks that the news poll fills
 * the title buttons and shows the notice only after a newer item heads the list. Every control is
 * touched through ui.Run because the Ui thread owns the windows, and Priv.Within keeps polling
 * while the form's own timers run.
 */
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RenneBex.Tests
{
    public class NewsTests
    {
        [Fact]
        public void ANewerFirstItemShowsTheNoticeOnTheNextPollOnly()
        {
            using (var feed = new Feed())
            using (var ui = new Ui())
            {
                // The test creates and shows the form on the Ui thread, so that thread owns the
                // form's handle.
                var form = ui.Run(() => { var main = feed.MainForm(); main.Show(); return main; });
                var titles = ui.Run(() => Priv.Get<ArrayList>(form, "newsTitleLabelList"));
                var notice = ui.Run(() => Priv.Get<NotificationForm>(form, "notificationForm"));
                // The first poll has filled the titles once titles[4] has its text; the first load
                // does not show the notice.
                Assert.True(Priv.Within(10, () => ui.Run(() => ((Button)titles[4]).Text) == "Vinamilk chốt quyền trả cổ tức tiền mặt"));
                Assert.Equal("VN-Index tăng điểm phiên sáng", ui.Run(() => ((Button)titles[0]).Text));
                Assert.False(ui.Run(() => notice.Visible));

                string news = feed.Data + "/feed/news.json";
                // Inserts an item at the head of the served book array; the test expects it to
                // count as newer than the sample's items.
                File.WriteAllText(news, File.ReadAllText(news).Replace("\"book\": [", "\"book\": [{\"title\": \"Tin mới nhất\", \"slug\": \"tin-moi-nhat\", \"created_at\": \"1797000000\"},"));
                // Seventy-five seconds leaves room for a later poll to pick up the changed file.
                Assert.True(Priv.Within(75, () => ui.Run(() => notice.Visible)));
                Assert.Equal("Tin mới nhất", ui.Run(() => notice.newsTextBox.Text));
                // The link is built from the item's slug; it is read directly because it is a
                // field, not a control.
                Assert.Equal("http://portal.example/news/tin-moi-nhat.html", notice.link);
                Assert.Equal("Tin mới nhất", ui.Run(() => ((Button)titles[0]).Text));
                ui.Run(() => { notice.Hide(); form.Hide(); return 0; });
            }
        }
    }
}
