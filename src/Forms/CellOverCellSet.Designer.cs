using Sunny.UI;
using System.Drawing;
using System.Windows.Forms;

namespace BradaVex.Forms
{
    partial class CellOverCellSet
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            BtnGetCell = new UIButton();
            uiMarkLabel1 = new UIMarkLabel();
            panel1 = new Panel();
            BtnSetCell = new UIButton();
            uiMarkLabel2 = new UIMarkLabel();
            tableLayoutPanel1 = new TableLayoutPanel();
            this.TxtCellNum = new Sunny.UI.UITextBox();
            this.uiComboBox_SkipCells = new Sunny.UI.UIComboBox();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // BtnGetCell
            // 
            BtnGetCell.Anchor = AnchorStyles.None;
            tableLayoutPanel1.SetColumnSpan(BtnGetCell, 2);
            BtnGetCell.Cursor = Cursors.Hand;
            BtnGetCell.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            BtnGetCell.Location = new Point(553, 411);
            BtnGetCell.MinimumSize = new Size(1, 1);
            BtnGetCell.Name = "BtnGetCell";
            BtnGetCell.Size = new Size(94, 28);
            BtnGetCell.TabIndex = 163;
            BtnGetCell.Text = "读取";
            BtnGetCell.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            BtnGetCell.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            BtnGetCell.Click += BtnGetCell_Click;
            // 
            // uiMarkLabel1
            // 
            uiMarkLabel1.Anchor = AnchorStyles.Right;
            uiMarkLabel1.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            uiMarkLabel1.Location = new Point(97, 13);
            uiMarkLabel1.Name = "uiMarkLabel1";
            uiMarkLabel1.Padding = new Padding(5, 0, 0, 0);
            uiMarkLabel1.Size = new Size(100, 23);
            uiMarkLabel1.TabIndex = 164;
            uiMarkLabel1.Text = "单体数";
            uiMarkLabel1.TextAlign = ContentAlignment.MiddleLeft;
            uiMarkLabel1.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // panel1
            // 
            tableLayoutPanel1.SetColumnSpan(panel1, 4);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(3, 53);
            panel1.Name = "panel1";
            panel1.Size = new Size(794, 344);
            panel1.TabIndex = 1;
            // 
            // BtnSetCell
            // 
            BtnSetCell.Anchor = AnchorStyles.None;
            tableLayoutPanel1.SetColumnSpan(BtnSetCell, 2);
            BtnSetCell.Cursor = Cursors.Hand;
            BtnSetCell.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            BtnSetCell.Location = new Point(153, 411);
            BtnSetCell.MinimumSize = new Size(1, 1);
            BtnSetCell.Name = "BtnSetCell";
            BtnSetCell.Size = new Size(94, 28);
            BtnSetCell.TabIndex = 162;
            BtnSetCell.Text = "设置";
            BtnSetCell.TipsFont = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            BtnSetCell.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            BtnSetCell.Click += BtnSetCell_Click;
            // 
            // uiMarkLabel2
            // 
            uiMarkLabel2.Anchor = AnchorStyles.Right;
            uiMarkLabel2.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            uiMarkLabel2.Location = new Point(497, 13);
            uiMarkLabel2.Name = "uiMarkLabel2";
            uiMarkLabel2.Padding = new Padding(5, 0, 0, 0);
            uiMarkLabel2.Size = new Size(100, 23);
            uiMarkLabel2.TabIndex = 166;
            uiMarkLabel2.Text = "跳节方式";
            uiMarkLabel2.TextAlign = ContentAlignment.MiddleLeft;
            uiMarkLabel2.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.00015F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.00016F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25.00016F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 24.99953F));
            tableLayoutPanel1.Controls.Add(uiMarkLabel2, 2, 0);
            tableLayoutPanel1.Controls.Add(BtnSetCell, 0, 2);
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Controls.Add(uiMarkLabel1, 0, 0);
            tableLayoutPanel1.Controls.Add(BtnGetCell, 2, 2);
            tableLayoutPanel1.Controls.Add(this.TxtCellNum, 1, 0);
            tableLayoutPanel1.Controls.Add(this.uiComboBox_SkipCells, 3, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            tableLayoutPanel1.Size = new Size(800, 450);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // TxtCellNum
            // 
            this.TxtCellNum.Anchor = AnchorStyles.None;
            this.TxtCellNum.Cursor = Cursors.IBeam;
            this.TxtCellNum.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.TxtCellNum.Location = new Point(235, 10);
            this.TxtCellNum.Margin = new Padding(4, 5, 4, 5);
            this.TxtCellNum.MinimumSize = new Size(1, 16);
            this.TxtCellNum.Name = "TxtCellNum";
            this.TxtCellNum.ShowText = false;
            this.TxtCellNum.Size = new Size(129, 29);
            this.TxtCellNum.TabIndex = 167;
            this.TxtCellNum.Text = "uiTextBox1";
            this.TxtCellNum.TextAlignment = ContentAlignment.MiddleLeft;
            this.TxtCellNum.Watermark = "";
            this.TxtCellNum.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            // 
            // uiComboBox_SkipCells
            // 
            this.uiComboBox_SkipCells.Anchor = AnchorStyles.Left;
            this.uiComboBox_SkipCells.DataSource = null;
            this.uiComboBox_SkipCells.FillColor = Color.White;
            this.uiComboBox_SkipCells.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.uiComboBox_SkipCells.Items.AddRange(new object[] {
            "无跳节",
            "有跳节"});
            this.uiComboBox_SkipCells.Location = new Point(604, 10);
            this.uiComboBox_SkipCells.Margin = new Padding(4, 5, 4, 5);
            this.uiComboBox_SkipCells.MinimumSize = new Size(63, 0);
            this.uiComboBox_SkipCells.Name = "uiComboBox_SkipCells";
            this.uiComboBox_SkipCells.Padding = new Padding(0, 0, 30, 2);
            this.uiComboBox_SkipCells.Size = new Size(129, 29);
            this.uiComboBox_SkipCells.TabIndex = 168;
            this.uiComboBox_SkipCells.TextAlignment = ContentAlignment.MiddleLeft;
            this.uiComboBox_SkipCells.Watermark = "";
            this.uiComboBox_SkipCells.ZoomScaleRect = new Rectangle(0, 0, 0, 0);
            this.uiComboBox_SkipCells.SelectedIndexChanged += this.uiComboBox_SkipCells_SelectedIndexChanged;
            // 
            // CellOverCellSet
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Controls.Add(tableLayoutPanel1);
            Name = "CellOverCellSet";
            Text = "CellOverCellSet";

            this.Load += CellOverCellSet_Load;
            tableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
        public Panel panel1;
        private UIMarkLabel uiMarkLabel1;
        public UITextBox TxtCellNum;
        private UIButton BtnGetCell;
        private TableLayoutPanel tableLayoutPanel1;
        private UIMarkLabel uiMarkLabel2;
        private UIButton BtnSetCell;
        public UIComboBox uiComboBox_SkipCells;
    }
}
