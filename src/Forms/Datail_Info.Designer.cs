namespace BradaVex.Forms
{
    partial class Datail_Info
    {
        private void InitializeComponent()
        {
        }
    }
}
