using System.Drawing;
using System.Windows.Forms;
using QRCoder;

namespace BradaVex.Forms
{
    /// <summary>
    /// The code window of the Detail page (Datail_Info.ShowBarCode, shown modally): the text (MAC,
    /// Pack SN, user SN or APN) as a QR code, with the text below it and the title as caption.
    /// </summary>
    public partial class BarCode : Form
    {
        public BarCode(string text, string title)
        {
            using (var generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q))
            using (var code = new QRCode(data))
            {
                Controls.Add(new PictureBox { Name = "PicCode", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = code.GetGraphic(10) });
            }
            Controls.Add(new Label { Name = "LabText", Dock = DockStyle.Bottom, Height = 30, Text = text, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("微软雅黑", 12F) });
            Text = title;
            ClientSize = new Size(360, 390);
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
