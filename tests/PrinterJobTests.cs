using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    /// <summary>
    /// Clicks Form1's buttons as a user does, with the printer's stand-in kept in a fresh folder.
    /// </summary>
    public class PrinterJobTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Form1 form = new Form1();

        public PrinterJobTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("USBPRINT_DIR", folder);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            // Lets mono destroy the form's window, which StartTests would otherwise find.
            Application.DoEvents();
            Directory.Delete(folder, true);
        }

        private void Click(string button)
        {
            ((Button)form.Controls[button]).PerformClick();
        }

        private string Received()
        {
            string received = Path.Combine(folder, "received");
            return File.Exists(received) ? File.ReadAllText(received, Encoding.ASCII) : "";
        }

        [Fact]
        public void Read_status_shows_the_reply_as_words_and_an_unlisted_byte_or_no_reply_leaves_them()
        {
            File.WriteAllText(Path.Combine(folder, "status"), "04");
            Click("get_status");
            Assert.Equal("纸张缺纸", form.Controls["textBox1"].Text);
            Assert.Equal("\x1b!?", Received());

            File.WriteAllText(Path.Combine(folder, "status"), "7f");
            Click("get_status");
            Assert.Equal("纸张缺纸", form.Controls["textBox1"].Text);

            // The stand-in can't reach a printer kept in a missing folder, so no reply is read.
            Environment.SetEnvironmentVariable("USBPRINT_DIR", Path.Combine(folder, "unplugged"));
            Click("get_status");
            Assert.Equal("纸张缺纸", form.Controls["textBox1"].Text);
        }

        [Fact]
        public void Print_self_test_page_sends_SELFTEST()
        {
            Click("check_page");
            Assert.Equal("SELFTEST\r\n", Received());
        }

        /// <summary>
        /// Clicks 发送文件 and answers the open-file dialog as a user does, with xdotool's keys.
        /// </summary>
        private void SendFile(string keys)
        {
            Process user = Process.Start("sh", "-c \"timeout 60 xdotool search --sync --onlyvisible --name ^Open$ windowfocus --sync && "
                + keys + "\"");
            Click("button1");
            user.WaitForExit();
            Assert.Equal(0, user.ExitCode);
        }

        [Fact]
        public void Send_file_sends_the_text_of_the_file_picked_in_the_dialog_and_nothing_when_cancelled()
        {
            string file = Path.Combine(folder, "label.txt");
            string text = "SIZE 40 mm,30 mm\r\nPRINT 1\r\n";
            File.WriteAllText(file, text);
            SendFile("xdotool key Escape");
            Assert.Equal("", Received());

            SendFile("xdotool type --delay 5 '" + file + "' && xdotool key Return");
            Assert.Equal(text, Received());
        }
    }
}
