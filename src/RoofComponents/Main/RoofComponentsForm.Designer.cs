using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RoofComponents
{
    partial class RoofComponentsForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOpenFamily = new System.Windows.Forms.Button();
            this.btnAlongWall = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoTile = new System.Windows.Forms.RadioButton();
            this.rdoBoard = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdoSingle = new System.Windows.Forms.RadioButton();
            this.rdoDouble = new System.Windows.Forms.RadioButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblParam1 = new System.Windows.Forms.Label();
            this.lblParam2 = new System.Windows.Forms.Label();
            this.lblParam3 = new System.Windows.Forms.Label();
            this.lblParam4 = new System.Windows.Forms.Label();
            this.lblParam5 = new System.Windows.Forms.Label();
            this.chkMerge = new System.Windows.Forms.CheckBox();
            this.lblAltParam3 = new System.Windows.Forms.Label();
            this.lblAltParam1 = new System.Windows.Forms.Label();
            this.lblAltParam2 = new System.Windows.Forms.Label();
            this.lblAltParam4 = new System.Windows.Forms.Label();
            this.lblTopHeight = new System.Windows.Forms.Label();
            this.txtParam3 = new WelviVio.Controls.HYTextBox();
            this.txtParam2 = new WelviVio.Controls.HYTextBox();
            this.txtParam5 = new WelviVio.Controls.HYTextBox();
            this.txtParam4 = new WelviVio.Controls.HYTextBox();
            this.txtParam1 = new WelviVio.Controls.HYTextBox();
            this.hYGroupBoxBlackSide1 = new WelviVio.LIB.HYControls.HYGroupBoxBlackSide();
            this.lstCategory = new System.Windows.Forms.ListBox();
            this.hYGroupBoxBlackSide2 = new WelviVio.LIB.HYControls.HYGroupBoxBlackSide();
            this.previewHost = new System.Windows.Forms.Integration.ElementHost();
            this.grpComponents = new WelviVio.LIB.HYControls.HYGroupBoxBlackSide();
            this.lvwComponents = new System.Windows.Forms.ListView();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.hYGroupBoxBlackSide1.SuspendLayout();
            this.hYGroupBoxBlackSide2.SuspendLayout();
            this.grpComponents.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOpenFamily
            // 
            this.btnOpenFamily.Location = new System.Drawing.Point(521, 368);
            this.btnOpenFamily.Name = "btnOpenFamily";
            this.btnOpenFamily.Size = new System.Drawing.Size(75, 23);
            this.btnOpenFamily.TabIndex = 21;
            this.btnOpenFamily.Text = "显示预览>>";
            this.btnOpenFamily.UseVisualStyleBackColor = true;
            this.btnOpenFamily.Click += new System.EventHandler(this.btnOpenFamily_Click);
            // 
            // btnAlongWall
            // 
            this.btnAlongWall.Location = new System.Drawing.Point(439, 368);
            this.btnAlongWall.Name = "btnAlongWall";
            this.btnAlongWall.Size = new System.Drawing.Size(75, 23);
            this.btnAlongWall.TabIndex = 19;
            this.btnAlongWall.Text = "沿墙绘制";
            this.btnAlongWall.UseVisualStyleBackColor = true;
            this.btnAlongWall.Click += new System.EventHandler(this.btnAlongWall_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(358, 368);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 18;
            this.btnOk.Text = "自由绘制";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoTile);
            this.panel1.Controls.Add(this.rdoBoard);
            this.panel1.Location = new System.Drawing.Point(1, -46);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(380, 28);
            this.panel1.TabIndex = 14;
            // 
            // rdoTile
            // 
            this.rdoTile.AutoSize = true;
            this.rdoTile.Location = new System.Drawing.Point(215, 7);
            this.rdoTile.Name = "rdoTile";
            this.rdoTile.Size = new System.Drawing.Size(35, 16);
            this.rdoTile.TabIndex = 1;
            this.rdoTile.Text = "瓦";
            this.rdoTile.UseVisualStyleBackColor = true;
            // 
            // rdoBoard
            // 
            this.rdoBoard.AutoSize = true;
            this.rdoBoard.Checked = true;
            this.rdoBoard.Location = new System.Drawing.Point(131, 7);
            this.rdoBoard.Name = "rdoBoard";
            this.rdoBoard.Size = new System.Drawing.Size(35, 16);
            this.rdoBoard.TabIndex = 0;
            this.rdoBoard.TabStop = true;
            this.rdoBoard.Text = "板";
            this.rdoBoard.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Location = new System.Drawing.Point(-206, -47);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(200, 29);
            this.panel3.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdoSingle);
            this.panel2.Controls.Add(this.rdoDouble);
            this.panel2.Location = new System.Drawing.Point(9, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 29);
            this.panel2.TabIndex = 24;
            // 
            // rdoSingle
            // 
            this.rdoSingle.AutoSize = true;
            this.rdoSingle.Location = new System.Drawing.Point(102, 7);
            this.rdoSingle.Name = "rdoSingle";
            this.rdoSingle.Size = new System.Drawing.Size(59, 16);
            this.rdoSingle.TabIndex = 1;
            this.rdoSingle.Text = "单悬挂";
            this.rdoSingle.UseVisualStyleBackColor = true;
            this.rdoSingle.CheckedChanged += new System.EventHandler(this.rdoSingle_CheckedChanged);
            // 
            // rdoDouble
            // 
            this.rdoDouble.AutoSize = true;
            this.rdoDouble.Checked = true;
            this.rdoDouble.Location = new System.Drawing.Point(14, 8);
            this.rdoDouble.Name = "rdoDouble";
            this.rdoDouble.Size = new System.Drawing.Size(59, 16);
            this.rdoDouble.TabIndex = 0;
            this.rdoDouble.TabStop = true;
            this.rdoDouble.Text = "双悬挂";
            this.rdoDouble.UseVisualStyleBackColor = true;
            this.rdoDouble.CheckedChanged += new System.EventHandler(this.rdoDouble_CheckedChanged);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(68, 68);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblParam1
            // 
            this.lblParam1.AutoSize = true;
            this.lblParam1.Location = new System.Drawing.Point(12, 404);
            this.lblParam1.Name = "lblParam1";
            this.lblParam1.Size = new System.Drawing.Size(89, 12);
            this.lblParam1.TabIndex = 27;
            this.lblParam1.Text = "叶宽度(无效果)";
            this.lblParam1.Visible = false;
            // 
            // lblParam2
            // 
            this.lblParam2.AutoSize = true;
            this.lblParam2.Location = new System.Drawing.Point(205, 403);
            this.lblParam2.Name = "lblParam2";
            this.lblParam2.Size = new System.Drawing.Size(89, 12);
            this.lblParam2.TabIndex = 27;
            this.lblParam2.Text = "横向搭接距离";
            this.lblParam2.Visible = false;
            // 
            // lblParam3
            // 
            this.lblParam3.AutoSize = true;
            this.lblParam3.Location = new System.Drawing.Point(385, 404);
            this.lblParam3.Name = "lblParam3";
            this.lblParam3.Size = new System.Drawing.Size(125, 12);
            this.lblParam3.TabIndex = 27;
            this.lblParam3.Text = "构件与墙体之间净距";
            this.lblParam3.Visible = false;
            // 
            // lblParam4
            // 
            this.lblParam4.AutoSize = true;
            this.lblParam4.Location = new System.Drawing.Point(12, 433);
            this.lblParam4.Name = "lblParam4";
            this.lblParam4.Size = new System.Drawing.Size(89, 12);
            this.lblParam4.TabIndex = 27;
            this.lblParam4.Text = "自生长距离(无效果)";
            this.lblParam4.Visible = false;
            // 
            // lblParam5
            // 
            this.lblParam5.AutoSize = true;
            this.lblParam5.Location = new System.Drawing.Point(205, 433);
            this.lblParam5.Name = "lblParam5";
            this.lblParam5.Size = new System.Drawing.Size(89, 12);
            this.lblParam5.TabIndex = 27;
            this.lblParam5.Text = "竖向搭接距离";
            this.lblParam5.Visible = false;
            // 
            // chkMerge
            // 
            this.chkMerge.AutoSize = true;
            this.chkMerge.Location = new System.Drawing.Point(289, 371);
            this.chkMerge.Name = "chkMerge";
            this.chkMerge.Size = new System.Drawing.Size(60, 16);
            this.chkMerge.TabIndex = 29;
            this.chkMerge.Text = "是否融合";
            this.chkMerge.UseVisualStyleBackColor = true;
            this.chkMerge.CheckedChanged += new System.EventHandler(this.chkMerge_CheckedChanged);
            // 
            // lblAltParam3
            // 
            this.lblAltParam3.AutoSize = true;
            this.lblAltParam3.Location = new System.Drawing.Point(440, 404);
            this.lblAltParam3.Name = "lblAltParam3";
            this.lblAltParam3.Size = new System.Drawing.Size(65, 12);
            this.lblAltParam3.TabIndex = 30;
            this.lblAltParam3.Text = "横向间距";
            this.lblAltParam3.Visible = false;
            // 
            // lblAltParam1
            // 
            this.lblAltParam1.AutoSize = true;
            this.lblAltParam1.Location = new System.Drawing.Point(39, 404);
            this.lblAltParam1.Name = "lblAltParam1";
            this.lblAltParam1.Size = new System.Drawing.Size(65, 12);
            this.lblAltParam1.TabIndex = 31;
            this.lblAltParam1.Text = "横向长度";
            this.lblAltParam1.Visible = false;
            // 
            // lblAltParam2
            // 
            this.lblAltParam2.AutoSize = true;
            this.lblAltParam2.Location = new System.Drawing.Point(227, 404);
            this.lblAltParam2.Name = "lblAltParam2";
            this.lblAltParam2.Size = new System.Drawing.Size(65, 12);
            this.lblAltParam2.TabIndex = 32;
            this.lblAltParam2.Text = "横向间距";
            this.lblAltParam2.Visible = false;
            // 
            // lblAltParam4
            // 
            this.lblAltParam4.AutoSize = true;
            this.lblAltParam4.Location = new System.Drawing.Point(39, 433);
            this.lblAltParam4.Name = "lblAltParam4";
            this.lblAltParam4.Size = new System.Drawing.Size(65, 12);
            this.lblAltParam4.TabIndex = 33;
            this.lblAltParam4.Text = "竖向长度";
            this.lblAltParam4.Visible = false;
            // 
            // lblTopHeight
            // 
            this.lblTopHeight.AutoSize = true;
            this.lblTopHeight.Location = new System.Drawing.Point(416, 404);
            this.lblTopHeight.Name = "lblTopHeight";
            this.lblTopHeight.Size = new System.Drawing.Size(89, 12);
            this.lblTopHeight.TabIndex = 34;
            this.lblTopHeight.Text = "距离顶部高度";
            this.lblTopHeight.Visible = false;
            // 
            // txtParam3
            // 
            this.txtParam3.DecimalPlaces = -1;
            this.txtParam3.Efficacious = -1;
            this.txtParam3.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtParam3.IsEmpty = false;
            this.txtParam3.IsInputMinus = true;
            this.txtParam3.IsInputPlus = false;
            this.txtParam3.IsInt = WelviVio.Controls.NumberType.Int;
            this.txtParam3.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtParam3.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtParam3.IsRecord = false;
            this.txtParam3.IsRemoveZero = false;
            this.txtParam3.Location = new System.Drawing.Point(516, 400);
            this.txtParam3.Name = "txtParam3";
            this.txtParam3.Prefix = "";
            this.txtParam3.Size = new System.Drawing.Size(79, 21);
            this.txtParam3.TabIndex = 28;
            this.txtParam3.Visible = false;
            this.txtParam3.TextChanged += new System.EventHandler(this.txtParam3_TextChanged);
            // 
            // txtParam2
            // 
            this.txtParam2.DecimalPlaces = -1;
            this.txtParam2.Efficacious = -1;
            this.txtParam2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtParam2.IsEmpty = false;
            this.txtParam2.IsInputMinus = true;
            this.txtParam2.IsInputPlus = false;
            this.txtParam2.IsInt = WelviVio.Controls.NumberType.Int;
            this.txtParam2.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtParam2.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtParam2.IsRecord = false;
            this.txtParam2.IsRemoveZero = false;
            this.txtParam2.Location = new System.Drawing.Point(298, 400);
            this.txtParam2.Name = "txtParam2";
            this.txtParam2.Prefix = "";
            this.txtParam2.Size = new System.Drawing.Size(79, 21);
            this.txtParam2.TabIndex = 28;
            this.txtParam2.Visible = false;
            this.txtParam2.TextChanged += new System.EventHandler(this.txtParam2_TextChanged);
            // 
            // txtParam5
            // 
            this.txtParam5.DecimalPlaces = -1;
            this.txtParam5.Efficacious = -1;
            this.txtParam5.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtParam5.IsEmpty = false;
            this.txtParam5.IsInputMinus = true;
            this.txtParam5.IsInputPlus = false;
            this.txtParam5.IsInt = WelviVio.Controls.NumberType.Int;
            this.txtParam5.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtParam5.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtParam5.IsRecord = false;
            this.txtParam5.IsRemoveZero = false;
            this.txtParam5.Location = new System.Drawing.Point(298, 430);
            this.txtParam5.Name = "txtParam5";
            this.txtParam5.Prefix = "";
            this.txtParam5.Size = new System.Drawing.Size(79, 21);
            this.txtParam5.TabIndex = 28;
            this.txtParam5.Visible = false;
            this.txtParam5.TextChanged += new System.EventHandler(this.txtParam5_TextChanged);
            // 
            // txtParam4
            // 
            this.txtParam4.DecimalPlaces = -1;
            this.txtParam4.Efficacious = -1;
            this.txtParam4.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtParam4.IsEmpty = false;
            this.txtParam4.IsInputMinus = true;
            this.txtParam4.IsInputPlus = false;
            this.txtParam4.IsInt = WelviVio.Controls.NumberType.Int;
            this.txtParam4.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtParam4.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtParam4.IsRecord = false;
            this.txtParam4.IsRemoveZero = false;
            this.txtParam4.Location = new System.Drawing.Point(110, 430);
            this.txtParam4.Name = "txtParam4";
            this.txtParam4.Prefix = "";
            this.txtParam4.Size = new System.Drawing.Size(79, 21);
            this.txtParam4.TabIndex = 28;
            this.txtParam4.Visible = false;
            this.txtParam4.TextChanged += new System.EventHandler(this.txtParam4_TextChanged);
            // 
            // txtParam1
            // 
            this.txtParam1.DecimalPlaces = -1;
            this.txtParam1.Efficacious = -1;
            this.txtParam1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtParam1.IsEmpty = false;
            this.txtParam1.IsInputMinus = true;
            this.txtParam1.IsInputPlus = false;
            this.txtParam1.IsInt = WelviVio.Controls.NumberType.Int;
            this.txtParam1.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtParam1.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtParam1.IsRecord = false;
            this.txtParam1.IsRemoveZero = false;
            this.txtParam1.Location = new System.Drawing.Point(110, 400);
            this.txtParam1.Name = "txtParam1";
            this.txtParam1.Prefix = "";
            this.txtParam1.Size = new System.Drawing.Size(79, 21);
            this.txtParam1.TabIndex = 28;
            this.txtParam1.Visible = false;
            this.txtParam1.TextChanged += new System.EventHandler(this.txtParam1_TextChanged);
            // 
            // hYGroupBoxBlackSide1
            // 
            this.hYGroupBoxBlackSide1.Controls.Add(this.lstCategory);
            this.hYGroupBoxBlackSide1.Location = new System.Drawing.Point(8, 41);
            this.hYGroupBoxBlackSide1.Name = "hYGroupBoxBlackSide1";
            this.hYGroupBoxBlackSide1.Size = new System.Drawing.Size(200, 319);
            this.hYGroupBoxBlackSide1.TabIndex = 26;
            this.hYGroupBoxBlackSide1.TabStop = false;
            this.hYGroupBoxBlackSide1.Text = "构件分类";
            // 
            // lstCategory
            // 
            this.lstCategory.Font = new System.Drawing.Font("宋体", 9F);
            this.lstCategory.FormattingEnabled = true;
            this.lstCategory.ItemHeight = 12;
            this.lstCategory.Location = new System.Drawing.Point(6, 20);
            this.lstCategory.MultiColumn = true;
            this.lstCategory.Name = "lstCategory";
            this.lstCategory.Size = new System.Drawing.Size(188, 292);
            this.lstCategory.TabIndex = 0;
            this.lstCategory.SelectedIndexChanged += new System.EventHandler(this.lstCategory_SelectedIndexChanged);
            // 
            // hYGroupBoxBlackSide2
            // 
            this.hYGroupBoxBlackSide2.Controls.Add(this.previewHost);
            this.hYGroupBoxBlackSide2.Location = new System.Drawing.Point(603, 43);
            this.hYGroupBoxBlackSide2.Name = "hYGroupBoxBlackSide2";
            this.hYGroupBoxBlackSide2.Size = new System.Drawing.Size(253, 319);
            this.hYGroupBoxBlackSide2.TabIndex = 23;
            this.hYGroupBoxBlackSide2.TabStop = false;
            this.hYGroupBoxBlackSide2.Text = "预览";
            // 
            // previewHost
            // 
            this.previewHost.Location = new System.Drawing.Point(7, 20);
            this.previewHost.Name = "previewHost";
            this.previewHost.Size = new System.Drawing.Size(240, 293);
            this.previewHost.TabIndex = 0;
            this.previewHost.Text = "previewHost";
            this.previewHost.Child = null;
            // 
            // grpComponents
            // 
            this.grpComponents.Controls.Add(this.lvwComponents);
            this.grpComponents.Location = new System.Drawing.Point(215, 42);
            this.grpComponents.Name = "grpComponents";
            this.grpComponents.Size = new System.Drawing.Size(380, 319);
            this.grpComponents.TabIndex = 17;
            this.grpComponents.TabStop = false;
            this.grpComponents.Text = "构件列表";
            // 
            // lvwComponents
            // 
            this.lvwComponents.HideSelection = false;
            this.lvwComponents.LargeImageList = this.imageList1;
            this.lvwComponents.Location = new System.Drawing.Point(7, 20);
            this.lvwComponents.Margin = new System.Windows.Forms.Padding(1);
            this.lvwComponents.MultiSelect = false;
            this.lvwComponents.Name = "lvwComponents";
            this.lvwComponents.Size = new System.Drawing.Size(367, 292);
            this.lvwComponents.TabIndex = 0;
            this.lvwComponents.UseCompatibleStateImageBehavior = false;
            this.lvwComponents.SelectedIndexChanged += new System.EventHandler(this.lvwComponents_SelectedIndexChanged);
            this.lvwComponents.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LvwComponents_MouseUp);
            // 
            // RoofComponentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(602, 425);
            this.Controls.Add(this.lblTopHeight);
            this.Controls.Add(this.lblAltParam4);
            this.Controls.Add(this.lblAltParam2);
            this.Controls.Add(this.lblAltParam1);
            this.Controls.Add(this.lblAltParam3);
            this.Controls.Add(this.chkMerge);
            this.Controls.Add(this.txtParam3);
            this.Controls.Add(this.lblParam3);
            this.Controls.Add(this.txtParam2);
            this.Controls.Add(this.lblParam2);
            this.Controls.Add(this.txtParam5);
            this.Controls.Add(this.lblParam5);
            this.Controls.Add(this.txtParam4);
            this.Controls.Add(this.lblParam4);
            this.Controls.Add(this.txtParam1);
            this.Controls.Add(this.lblParam1);
            this.Controls.Add(this.hYGroupBoxBlackSide1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.hYGroupBoxBlackSide2);
            this.Controls.Add(this.btnOpenFamily);
            this.Controls.Add(this.btnAlongWall);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grpComponents);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RoofComponentsForm";
            this.ShowInTaskbar = false;
            this.Text = "布置悬挂构件";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RoofComponentsForm_FormClosed);
            this.Load += new System.EventHandler(this.RoofComponentsForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.hYGroupBoxBlackSide1.ResumeLayout(false);
            this.hYGroupBoxBlackSide2.ResumeLayout(false);
            this.grpComponents.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button btnOpenFamily;
        private System.Windows.Forms.Button btnAlongWall;
        private System.Windows.Forms.Button btnOk;
        private WelviVio.LIB.HYControls.HYGroupBoxBlackSide hYGroupBoxBlackSide2;
        private WelviVio.LIB.HYControls.HYGroupBoxBlackSide grpComponents;
        private System.Windows.Forms.ListView lvwComponents;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdoTile;
        private System.Windows.Forms.RadioButton rdoBoard;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdoSingle;
        private System.Windows.Forms.RadioButton rdoDouble;
        private System.Windows.Forms.ListBox lstCategory;
        private WelviVio.LIB.HYControls.HYGroupBoxBlackSide hYGroupBoxBlackSide1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label lblParam1;
        private WelviVio.Controls.HYTextBox txtParam1;
        private System.Windows.Forms.Label lblParam2;
        private WelviVio.Controls.HYTextBox txtParam2;
        private System.Windows.Forms.Label lblParam3;
        private WelviVio.Controls.HYTextBox txtParam3;
        private System.Windows.Forms.Label lblParam4;
        private WelviVio.Controls.HYTextBox txtParam4;
        private System.Windows.Forms.Label lblParam5;
        private WelviVio.Controls.HYTextBox txtParam5;
        private System.Windows.Forms.CheckBox chkMerge;
        private System.Windows.Forms.Integration.ElementHost previewHost;
        private Label lblAltParam3;
        private Label lblAltParam1;
        private Label lblAltParam2;
        private Label lblAltParam4;
        private Label lblTopHeight;
    }

}
