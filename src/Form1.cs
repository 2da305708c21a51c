/*
 * Provides a window whose buttons drive a USB printer through the print class: one button queries
 * status, one requests a self-test page, and one sends a text file. Each handler turns the fixed
 * vendor and product ID strings into ASCII bytes and passes them to print.OpenUsb. It then casts
 * the returned handle to ushort and passes it to WriteUsb, and for status also to ReadUsb.
 * Handlers keep no state between clicks, and each opens its own handle; the only shared output is
 * textBox1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// InitializeComponent wires the three buttons to the click handlers below, and textBox1
        /// receives the status text.
        /// </summary>
        private Button get_status;
        private Button check_page;
        private TextBox textBox1;
        private Button button1;
        private OpenFileDialog openFileDialog1;
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container's components only on explicit disposal, then lets the
        /// base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls, hooks each button's Click to its handler, and adds them
        /// to the form. SuspendLayout and ResumeLayout wrap the setup so layout runs once, after
        /// every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.get_status = new System.Windows.Forms.Button();
            this.check_page = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // get_status
            // 
            this.get_status.Location = new System.Drawing.Point(12, 51);
            this.get_status.Name = "get_status";
            this.get_status.Size = new System.Drawing.Size(161, 36);
            this.get_status.TabIndex = 0;
            this.get_status.Text = "读取状态";
            this.get_status.UseVisualStyleBackColor = true;
            this.get_status.Click += new System.EventHandler(this.get_status_Click);
            // 
            // check_page
            // 
            this.check_page.Location = new System.Drawing.Point(12, 122);
            this.check_page.Name = "check_page";
            this.check_page.Size = new System.Drawing.Size(154, 51);
            this.check_page.TabIndex = 1;
            this.check_page.Text = "打印自检页";
            this.check_page.UseVisualStyleBackColor = true;
            this.check_page.Click += new System.EventHandler(this.check_page_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(213, 51);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(167, 21);
            this.textBox1.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(232, 122);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(123, 51);
            this.button1.TabIndex = 3;
            this.button1.Text = "发送文件";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 310);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.check_page);
            this.Controls.Add(this.get_status);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Asks the printer for its status and shows it in textBox1. Only the first reply byte is
        /// examined; no reply, or any value not listed below, leaves the previous text in the box.
        /// </summary>
        private void get_status_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[10465];
            string device_vid = "2D37";
            string device_pid = "220B";
            byte[] devicevid = Encoding.ASCII.GetBytes(device_vid);
            byte[] devicepid = Encoding.ASCII.GetBytes(device_pid);

            // All three handlers use the same vendor and product ID strings.
            ushort handle = (ushort)print.OpenUsb(devicevid, devicepid);

            // The query goes out as three ASCII bytes (escape, '!' and '?'), and the reply is read
            // back into buffer.
            string str = "\x1b!?";
            byte[] com_buffer = Encoding.ASCII.GetBytes(str);

            print.WriteUsb(handle, com_buffer, (ushort)com_buffer.Length);

            // The buffer length of 10465 fits in a ushort, so the cast keeps the full size.
            int read_count = print.ReadUsb(handle, buffer, (ushort)buffer.Length);
           

            // A new byte array starts as zeros, so without the read_count check an empty reply
            // would look like code 0x00 and report ready. The later branches skip the check
            // because zero matches none of them.
            if (read_count > 0 && buffer[0]==0x00)
            {
                StringBuilder s = new StringBuilder("准备就绪");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x01)
            {
                StringBuilder s = new StringBuilder("打印头开启");
                textBox1.Text = s.ToString();
            }

            else if (buffer[0] == 0x02)
            {
                StringBuilder s = new StringBuilder("纸张卡纸");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x03)
            {
                StringBuilder s = new StringBuilder("打印头开启并且纸张卡纸");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x04)
            {
                StringBuilder s = new StringBuilder("纸张缺纸");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x05)
            {
                // Combined codes add the single-condition values: 0x05 is 0x01 (head open) plus
                // 0x04 (paper out).
                StringBuilder s = new StringBuilder("打印头开启并且纸张缺纸");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x08)
            {
                StringBuilder s = new StringBuilder("无碳带");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x09)
            {
                StringBuilder s = new StringBuilder("无碳带");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x0a)
            {
                StringBuilder s = new StringBuilder("无碳带");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x0b)
            {
                StringBuilder s = new StringBuilder("无碳带");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x0c)
            {
                StringBuilder s = new StringBuilder("纸张缺纸并且无碳带");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x0d)
            {
                StringBuilder s = new StringBuilder("打印头开启、纸张缺纸并且无碳带");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x10)
            {
                StringBuilder s = new StringBuilder("暂停");
                textBox1.Text = s.ToString();
            }
            else if (buffer[0] == 0x20)
            {
                StringBuilder s = new StringBuilder("纸张缺纸");
                textBox1.Text = s.ToString();
            }
           
            else if (buffer[0] == 0x80)
            {
                StringBuilder s = new StringBuilder("其它错误");
                textBox1.Text = s.ToString();
            }

            
        }

        /// <summary>
        /// Sends the self-test command to the printer.
        /// </summary>
        private void check_page_Click(object sender, EventArgs e)
        {
            string device_vid = "2D37";
            string device_pid = "220B";
            byte[] devicevid = Encoding.ASCII.GetBytes(device_vid);
            byte[] devicepid = Encoding.ASCII.GetBytes(device_pid);

            ushort handle = (ushort)print.OpenUsb(devicevid, devicepid);
            // The command text ends in CR LF, and no reply is read back.
            string buf = "SELFTEST\r\n";

            byte[] buffer = Encoding.ASCII.GetBytes(buf);
            print.WriteUsb(handle, buffer, (ushort)buffer.Length);
          

        }

        private void button1_Click(object sender, EventArgs e)      //发送文件函数
        {
            string device_vid = "2D37";
            string device_pid = "220B";
            string data;

            byte[] devicevid = Encoding.ASCII.GetBytes(device_vid);
            byte[] devicepid = Encoding.ASCII.GetBytes(device_pid);

            // The handle is opened before the dialog appears, so it is opened even when the user
            // cancels.
            ushort handle = (ushort)print.OpenUsb(devicevid, devicepid);


            OpenFileDialog openfile = new OpenFileDialog();
            openfile.Filter = "文本文件|*.txt";
            if (openfile.ShowDialog() == DialogResult.OK)
            {
                
               System.IO.StreamReader reader = System.IO.File.OpenText(openfile.FileName);

               // ReadToEnd consumes the whole file, so the loop body runs once. An empty file sets
               // EndOfStream at once, and nothing is written.
               while (!reader.EndOfStream)
               {
                    data = reader.ReadToEnd();
                    // Non-ASCII characters become '?' in the bytes sent. The length goes as a
                    // ushort, so a 70000-byte file is passed as 4464.
                    byte[] com_send = Encoding.ASCII.GetBytes(data);
                    print.WriteUsb(handle, com_send, (ushort)com_send.Length);
               }
               reader.Close();
              
            }
                
         
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {

        }




    }

}
