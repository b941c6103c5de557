namespace BradaVex.Forms
{
    partial class Summary_Info
    {
        private void InitializeComponent()
        {
        }
    }
}
