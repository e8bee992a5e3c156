namespace CalvaFen.Dialogs
{
   partial class AppForm
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppForm));
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
         this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
         this.OverpaymentsGV = new System.Windows.Forms.DataGridView();
         this.LogoTopStrip = new System.Windows.Forms.Panel();
         this.pictureBox11 = new System.Windows.Forms.PictureBox();
         this.pHeader = new System.Windows.Forms.Panel();
         this.AppTitleLabel = new System.Windows.Forms.Label();
         this.LogoPictureBox = new System.Windows.Forms.PictureBox();
         this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
         this.imageList1 = new System.Windows.Forms.ImageList(this.components);
         this.tcontrol = new CalvaFen.UserControls.TablessControl();
         this.tabOverview = new System.Windows.Forms.TabPage();
         this.fpmodules = new System.Windows.Forms.FlowLayoutPanel();
         this.amazonp = new System.Windows.Forms.Panel();
         this.AmazonButton = new System.Windows.Forms.Button();
         this.pictureBox9 = new System.Windows.Forms.PictureBox();
         this.bgmaxp = new System.Windows.Forms.Panel();
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         this.BGMaxButton = new System.Windows.Forms.Button();
         this.cdonp = new System.Windows.Forms.Panel();
         this.CDONButton = new System.Windows.Forms.Button();
         this.pictureBox8 = new System.Windows.Forms.PictureBox();
         this.dibsp = new System.Windows.Forms.Panel();
         this.DIBSButton = new System.Windows.Forms.Button();
         this.pictureBox10 = new System.Windows.Forms.PictureBox();
         this.klarnap = new System.Windows.Forms.Panel();
         this.pictureBox2 = new System.Windows.Forms.PictureBox();
         this.KlarnaButton = new System.Windows.Forms.Button();
         this.netsp = new System.Windows.Forms.Panel();
         this.pictureBox7 = new System.Windows.Forms.PictureBox();
         this.NetAcceptButton = new System.Windows.Forms.Button();
         this.payexp = new System.Windows.Forms.Panel();
         this.pictureBox5 = new System.Windows.Forms.PictureBox();
         this.PayExButton = new System.Windows.Forms.Button();
         this.paypalp = new System.Windows.Forms.Panel();
         this.pictureBox3 = new System.Windows.Forms.PictureBox();
         this.PayPalButton = new System.Windows.Forms.Button();
         this.sebp = new System.Windows.Forms.Panel();
         this.pictureBox4 = new System.Windows.Forms.PictureBox();
         this.SEBButton = new System.Windows.Forms.Button();
         this.SveaPanel = new System.Windows.Forms.Panel();
         this.SveaBtn = new System.Windows.Forms.Button();
         this.pictureBox12 = new System.Windows.Forms.PictureBox();
         this.swedbankp = new System.Windows.Forms.Panel();
         this.SwedbankButton = new System.Windows.Forms.Button();
         this.pictureBox6 = new System.Windows.Forms.PictureBox();
         this.WalleyPanel = new System.Windows.Forms.Panel();
         this.pictureBox13 = new System.Windows.Forms.PictureBox();
         this.WalleyButton = new System.Windows.Forms.Button();
         this.AdyenPanel = new System.Windows.Forms.Panel();
         this.AdyenPictureBox = new System.Windows.Forms.PictureBox();
         this.AdyenButton = new System.Windows.Forms.Button();
         this.tabResults = new System.Windows.Forms.TabPage();
         this.dgResult = new System.Windows.Forms.DataGridView();
         this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
         this.invoiceNrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.TypeOfInvoice = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.orderNrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.CustomerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.statusTextDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.referenceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.paymentDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.DueDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.Currency = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.amountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.Saldo = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.WriteOffAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.FileAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.bsResult = new System.Windows.Forms.BindingSource(this.components);
         this.pBottom = new System.Windows.Forms.Panel();
         this.btnExportExcel = new System.Windows.Forms.Button();
         this.panel1 = new System.Windows.Forms.Panel();
         this.groupBox2 = new System.Windows.Forms.GroupBox();
         this.label2 = new System.Windows.Forms.Label();
         this.label12 = new System.Windows.Forms.Label();
         this.label1 = new System.Windows.Forms.Label();
         this.lDiffOfSelected = new System.Windows.Forms.Label();
         this.lCountSelected = new System.Windows.Forms.Label();
         this.labelSumOfSelected = new System.Windows.Forms.Label();
         this.button1 = new System.Windows.Forms.Button();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.label6 = new System.Windows.Forms.Label();
         this.label5 = new System.Windows.Forms.Label();
         this.label4 = new System.Windows.Forms.Label();
         this.label3 = new System.Windows.Forms.Label();
         this.label10 = new System.Windows.Forms.Label();
         this.label9 = new System.Windows.Forms.Label();
         this.label8 = new System.Windows.Forms.Label();
         this.label7 = new System.Windows.Forms.Label();
         this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
         ((System.ComponentModel.ISupportInitialize)(this.OverpaymentsGV)).BeginInit();
         this.LogoTopStrip.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
         this.tcontrol.SuspendLayout();
         this.tabOverview.SuspendLayout();
         this.fpmodules.SuspendLayout();
         this.amazonp.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
         this.bgmaxp.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
         this.cdonp.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
         this.dibsp.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
         this.klarnap.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
         this.netsp.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
         this.payexp.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
         this.paypalp.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
         this.sebp.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
         this.SveaPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
         this.swedbankp.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
         this.WalleyPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
         this.AdyenPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.AdyenPictureBox)).BeginInit();
         this.tabResults.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.dgResult)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.bsResult)).BeginInit();
         this.pBottom.SuspendLayout();
         this.panel1.SuspendLayout();
         this.groupBox2.SuspendLayout();
         this.groupBox1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
         this.SuspendLayout();
         // 
         // OpenFileDialog
         // 
         this.OpenFileDialog.DefaultExt = "txt";
         this.OpenFileDialog.Filter = resources.GetString("OpenFileDialog.Filter");
         this.OpenFileDialog.Title = "Välj fil att läsa in";
         // 
         // OverpaymentsGV
         // 
         this.OverpaymentsGV.AllowUserToAddRows = false;
         this.OverpaymentsGV.AllowUserToDeleteRows = false;
         this.OverpaymentsGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         this.OverpaymentsGV.Dock = System.Windows.Forms.DockStyle.Fill;
         this.OverpaymentsGV.Location = new System.Drawing.Point(0, 98);
         this.OverpaymentsGV.Margin = new System.Windows.Forms.Padding(2);
         this.OverpaymentsGV.Name = "OverpaymentsGV";
         this.OverpaymentsGV.ReadOnly = true;
         this.OverpaymentsGV.Size = new System.Drawing.Size(1033, 565);
         this.OverpaymentsGV.TabIndex = 72;
         this.OverpaymentsGV.Visible = false;
         // 
         // LogoTopStrip
         // 
         this.LogoTopStrip.AutoSize = true;
         this.LogoTopStrip.BackColor = System.Drawing.Color.White;
         this.LogoTopStrip.Controls.Add(this.pictureBox11);
         this.LogoTopStrip.Controls.Add(this.pHeader);
         this.LogoTopStrip.Controls.Add(this.AppTitleLabel);
         this.LogoTopStrip.Controls.Add(this.LogoPictureBox);
         this.LogoTopStrip.Dock = System.Windows.Forms.DockStyle.Top;
         this.LogoTopStrip.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.LogoTopStrip.ForeColor = System.Drawing.Color.Black;
         this.LogoTopStrip.Location = new System.Drawing.Point(0, 0);
         this.LogoTopStrip.Margin = new System.Windows.Forms.Padding(2);
         this.LogoTopStrip.Name = "LogoTopStrip";
         this.LogoTopStrip.Size = new System.Drawing.Size(1033, 98);
         this.LogoTopStrip.TabIndex = 78;
         this.LogoTopStrip.Text = "groupBox3";
         // 
         // pictureBox11
         // 
         this.pictureBox11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.pictureBox11.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox11.Image")));
         this.pictureBox11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
         this.pictureBox11.Location = new System.Drawing.Point(371, 10);
         this.pictureBox11.Name = "pictureBox11";
         this.pictureBox11.Size = new System.Drawing.Size(292, 47);
         this.pictureBox11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox11.TabIndex = 82;
         this.pictureBox11.TabStop = false;
         // 
         // pHeader
         // 
         this.pHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.pHeader.BackColor = System.Drawing.Color.SteelBlue;
         this.pHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         this.pHeader.Location = new System.Drawing.Point(0, 63);
         this.pHeader.Name = "pHeader";
         this.pHeader.Size = new System.Drawing.Size(1033, 32);
         this.pHeader.TabIndex = 74;
         // 
         // AppTitleLabel
         // 
         this.AppTitleLabel.AutoSize = true;
         this.AppTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.AppTitleLabel.Location = new System.Drawing.Point(6, 6);
         this.AppTitleLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
         this.AppTitleLabel.Name = "AppTitleLabel";
         this.AppTitleLabel.Size = new System.Drawing.Size(46, 16);
         this.AppTitleLabel.TabIndex = 15;
         this.AppTitleLabel.Text = "TEXT";
         this.AppTitleLabel.Visible = false;
         // 
         // LogoPictureBox
         // 
         this.LogoPictureBox.AccessibleDescription = "Logotype";
         this.LogoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.LogoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("LogoPictureBox.Image")));
         this.LogoPictureBox.Location = new System.Drawing.Point(812, 2);
         this.LogoPictureBox.Margin = new System.Windows.Forms.Padding(2);
         this.LogoPictureBox.Name = "LogoPictureBox";
         this.LogoPictureBox.Size = new System.Drawing.Size(219, 45);
         this.LogoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
         this.LogoPictureBox.TabIndex = 14;
         this.LogoPictureBox.TabStop = false;
         // 
         // imageList1
         // 
         this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
         this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
         this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
         // 
         // tcontrol
         // 
         this.tcontrol.Controls.Add(this.tabOverview);
         this.tcontrol.Controls.Add(this.tabResults);
         this.tcontrol.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tcontrol.Location = new System.Drawing.Point(0, 98);
         this.tcontrol.Name = "tcontrol";
         this.tcontrol.SelectedIndex = 0;
         this.tcontrol.Size = new System.Drawing.Size(1033, 565);
         this.tcontrol.TabIndex = 81;
         // 
         // tabOverview
         // 
         this.tabOverview.Controls.Add(this.fpmodules);
         this.tabOverview.Location = new System.Drawing.Point(4, 24);
         this.tabOverview.Name = "tabOverview";
         this.tabOverview.Padding = new System.Windows.Forms.Padding(3);
         this.tabOverview.Size = new System.Drawing.Size(1025, 537);
         this.tabOverview.TabIndex = 0;
         this.tabOverview.Text = "tabOverview";
         this.tabOverview.UseVisualStyleBackColor = true;
         // 
         // fpmodules
         // 
         this.fpmodules.AutoSize = true;
         this.fpmodules.BackColor = System.Drawing.Color.Transparent;
         this.fpmodules.Controls.Add(this.amazonp);
         this.fpmodules.Controls.Add(this.bgmaxp);
         this.fpmodules.Controls.Add(this.cdonp);
         this.fpmodules.Controls.Add(this.dibsp);
         this.fpmodules.Controls.Add(this.klarnap);
         this.fpmodules.Controls.Add(this.netsp);
         this.fpmodules.Controls.Add(this.payexp);
         this.fpmodules.Controls.Add(this.paypalp);
         this.fpmodules.Controls.Add(this.sebp);
         this.fpmodules.Controls.Add(this.SveaPanel);
         this.fpmodules.Controls.Add(this.swedbankp);
         this.fpmodules.Controls.Add(this.WalleyPanel);
         this.fpmodules.Controls.Add(this.AdyenPanel);
         this.fpmodules.Dock = System.Windows.Forms.DockStyle.Fill;
         this.fpmodules.Location = new System.Drawing.Point(3, 3);
         this.fpmodules.Name = "fpmodules";
         this.fpmodules.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
         this.fpmodules.Size = new System.Drawing.Size(1019, 531);
         this.fpmodules.TabIndex = 96;
         // 
         // amazonp
         // 
         this.amazonp.BackColor = System.Drawing.Color.White;
         this.amazonp.Controls.Add(this.AmazonButton);
         this.amazonp.Controls.Add(this.pictureBox9);
         this.amazonp.Location = new System.Drawing.Point(23, 3);
         this.amazonp.Name = "amazonp";
         this.amazonp.Size = new System.Drawing.Size(490, 72);
         this.amazonp.TabIndex = 96;
         // 
         // AmazonButton
         // 
         this.AmazonButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.AmazonButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
         this.AmazonButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.AmazonButton.Location = new System.Drawing.Point(180, 8);
         this.AmazonButton.Margin = new System.Windows.Forms.Padding(2);
         this.AmazonButton.Name = "AmazonButton";
         this.AmazonButton.Size = new System.Drawing.Size(233, 56);
         this.AmazonButton.TabIndex = 84;
         this.AmazonButton.Text = "Amazon";
         this.AmazonButton.UseVisualStyleBackColor = false;
         this.AmazonButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // pictureBox9
         // 
         this.pictureBox9.Image = global::CalvaFen.Properties.Resources.amazon_logo;
         this.pictureBox9.Location = new System.Drawing.Point(8, 8);
         this.pictureBox9.Name = "pictureBox9";
         this.pictureBox9.Size = new System.Drawing.Size(150, 50);
         this.pictureBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox9.TabIndex = 1;
         this.pictureBox9.TabStop = false;
         // 
         // bgmaxp
         // 
         this.bgmaxp.BackColor = System.Drawing.Color.White;
         this.bgmaxp.Controls.Add(this.pictureBox1);
         this.bgmaxp.Controls.Add(this.BGMaxButton);
         this.bgmaxp.Location = new System.Drawing.Point(519, 3);
         this.bgmaxp.Name = "bgmaxp";
         this.bgmaxp.Size = new System.Drawing.Size(490, 72);
         this.bgmaxp.TabIndex = 85;
         // 
         // pictureBox1
         // 
         this.pictureBox1.Image = global::CalvaFen.Properties.Resources.bankgirot_rod_rgb_72dpi;
         this.pictureBox1.Location = new System.Drawing.Point(8, 8);
         this.pictureBox1.Name = "pictureBox1";
         this.pictureBox1.Size = new System.Drawing.Size(150, 61);
         this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox1.TabIndex = 1;
         this.pictureBox1.TabStop = false;
         // 
         // BGMaxButton
         // 
         this.BGMaxButton.AutoSize = true;
         this.BGMaxButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.BGMaxButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
         this.BGMaxButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.BGMaxButton.Location = new System.Drawing.Point(180, 8);
         this.BGMaxButton.Margin = new System.Windows.Forms.Padding(2);
         this.BGMaxButton.Name = "BGMaxButton";
         this.BGMaxButton.Size = new System.Drawing.Size(233, 56);
         this.BGMaxButton.TabIndex = 80;
         this.BGMaxButton.Text = "BGMAX";
         this.BGMaxButton.UseVisualStyleBackColor = false;
         this.BGMaxButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // cdonp
         // 
         this.cdonp.BackColor = System.Drawing.Color.White;
         this.cdonp.Controls.Add(this.CDONButton);
         this.cdonp.Controls.Add(this.pictureBox8);
         this.cdonp.Location = new System.Drawing.Point(23, 81);
         this.cdonp.Name = "cdonp";
         this.cdonp.Size = new System.Drawing.Size(490, 72);
         this.cdonp.TabIndex = 95;
         // 
         // CDONButton
         // 
         this.CDONButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.CDONButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.CDONButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.CDONButton.Location = new System.Drawing.Point(180, 8);
         this.CDONButton.Margin = new System.Windows.Forms.Padding(2);
         this.CDONButton.Name = "CDONButton";
         this.CDONButton.Size = new System.Drawing.Size(233, 56);
         this.CDONButton.TabIndex = 84;
         this.CDONButton.Text = "CDON";
         this.CDONButton.UseVisualStyleBackColor = false;
         this.CDONButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // pictureBox8
         // 
         this.pictureBox8.Image = global::CalvaFen.Properties.Resources.cdon_logo;
         this.pictureBox8.Location = new System.Drawing.Point(8, 8);
         this.pictureBox8.Name = "pictureBox8";
         this.pictureBox8.Size = new System.Drawing.Size(149, 43);
         this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
         this.pictureBox8.TabIndex = 1;
         this.pictureBox8.TabStop = false;
         // 
         // dibsp
         // 
         this.dibsp.BackColor = System.Drawing.Color.White;
         this.dibsp.Controls.Add(this.DIBSButton);
         this.dibsp.Controls.Add(this.pictureBox10);
         this.dibsp.Location = new System.Drawing.Point(519, 81);
         this.dibsp.Name = "dibsp";
         this.dibsp.Size = new System.Drawing.Size(490, 72);
         this.dibsp.TabIndex = 97;
         // 
         // DIBSButton
         // 
         this.DIBSButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.DIBSButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.DIBSButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.DIBSButton.Location = new System.Drawing.Point(180, 8);
         this.DIBSButton.Margin = new System.Windows.Forms.Padding(2);
         this.DIBSButton.Name = "DIBSButton";
         this.DIBSButton.Size = new System.Drawing.Size(233, 56);
         this.DIBSButton.TabIndex = 84;
         this.DIBSButton.Text = "DIBS / Nets Amex";
         this.DIBSButton.UseVisualStyleBackColor = false;
         this.DIBSButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // pictureBox10
         // 
         this.pictureBox10.Image = global::CalvaFen.Properties.Resources.dibs_logo;
         this.pictureBox10.Location = new System.Drawing.Point(8, 8);
         this.pictureBox10.Name = "pictureBox10";
         this.pictureBox10.Size = new System.Drawing.Size(149, 43);
         this.pictureBox10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox10.TabIndex = 1;
         this.pictureBox10.TabStop = false;
         // 
         // klarnap
         // 
         this.klarnap.BackColor = System.Drawing.Color.White;
         this.klarnap.Controls.Add(this.pictureBox2);
         this.klarnap.Controls.Add(this.KlarnaButton);
         this.klarnap.Location = new System.Drawing.Point(23, 159);
         this.klarnap.Name = "klarnap";
         this.klarnap.Size = new System.Drawing.Size(490, 72);
         this.klarnap.TabIndex = 86;
         // 
         // pictureBox2
         // 
         this.pictureBox2.Image = global::CalvaFen.Properties.Resources.logo_black_32;
         this.pictureBox2.Location = new System.Drawing.Point(8, 8);
         this.pictureBox2.Name = "pictureBox2";
         this.pictureBox2.Size = new System.Drawing.Size(150, 50);
         this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox2.TabIndex = 1;
         this.pictureBox2.TabStop = false;
         // 
         // KlarnaButton
         // 
         this.KlarnaButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.KlarnaButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
         this.KlarnaButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.KlarnaButton.Location = new System.Drawing.Point(180, 8);
         this.KlarnaButton.Margin = new System.Windows.Forms.Padding(2);
         this.KlarnaButton.Name = "KlarnaButton";
         this.KlarnaButton.Size = new System.Drawing.Size(233, 56);
         this.KlarnaButton.TabIndex = 81;
         this.KlarnaButton.Text = "Klarna";
         this.KlarnaButton.UseVisualStyleBackColor = false;
         this.KlarnaButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // netsp
         // 
         this.netsp.BackColor = System.Drawing.Color.White;
         this.netsp.Controls.Add(this.pictureBox7);
         this.netsp.Controls.Add(this.NetAcceptButton);
         this.netsp.Location = new System.Drawing.Point(519, 159);
         this.netsp.Name = "netsp";
         this.netsp.Size = new System.Drawing.Size(490, 72);
         this.netsp.TabIndex = 94;
         // 
         // pictureBox7
         // 
         this.pictureBox7.Image = global::CalvaFen.Properties.Resources.nets_cropped;
         this.pictureBox7.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox7.InitialImage")));
         this.pictureBox7.Location = new System.Drawing.Point(8, 8);
         this.pictureBox7.Name = "pictureBox7";
         this.pictureBox7.Size = new System.Drawing.Size(150, 50);
         this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox7.TabIndex = 1;
         this.pictureBox7.TabStop = false;
         // 
         // NetAcceptButton
         // 
         this.NetAcceptButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.NetAcceptButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
         this.NetAcceptButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.NetAcceptButton.Location = new System.Drawing.Point(180, 8);
         this.NetAcceptButton.Margin = new System.Windows.Forms.Padding(2);
         this.NetAcceptButton.Name = "NetAcceptButton";
         this.NetAcceptButton.Size = new System.Drawing.Size(233, 56);
         this.NetAcceptButton.TabIndex = 75;
         this.NetAcceptButton.Text = "NetAxept / Nets";
         this.NetAcceptButton.UseVisualStyleBackColor = false;
         this.NetAcceptButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // payexp
         // 
         this.payexp.BackColor = System.Drawing.Color.White;
         this.payexp.Controls.Add(this.pictureBox5);
         this.payexp.Controls.Add(this.PayExButton);
         this.payexp.Location = new System.Drawing.Point(23, 237);
         this.payexp.Name = "payexp";
         this.payexp.Size = new System.Drawing.Size(490, 72);
         this.payexp.TabIndex = 89;
         // 
         // pictureBox5
         // 
         this.pictureBox5.Image = global::CalvaFen.Properties.Resources.payex_logotype_green_rgb_payoff;
         this.pictureBox5.Location = new System.Drawing.Point(8, 8);
         this.pictureBox5.Name = "pictureBox5";
         this.pictureBox5.Size = new System.Drawing.Size(150, 50);
         this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox5.TabIndex = 1;
         this.pictureBox5.TabStop = false;
         // 
         // PayExButton
         // 
         this.PayExButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.PayExButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
         this.PayExButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.PayExButton.Location = new System.Drawing.Point(180, 8);
         this.PayExButton.Margin = new System.Windows.Forms.Padding(2);
         this.PayExButton.Name = "PayExButton";
         this.PayExButton.Size = new System.Drawing.Size(233, 56);
         this.PayExButton.TabIndex = 76;
         this.PayExButton.Text = "PayEx";
         this.PayExButton.UseVisualStyleBackColor = false;
         this.PayExButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // paypalp
         // 
         this.paypalp.BackColor = System.Drawing.Color.White;
         this.paypalp.Controls.Add(this.pictureBox3);
         this.paypalp.Controls.Add(this.PayPalButton);
         this.paypalp.Location = new System.Drawing.Point(519, 237);
         this.paypalp.Name = "paypalp";
         this.paypalp.Size = new System.Drawing.Size(490, 72);
         this.paypalp.TabIndex = 90;
         // 
         // pictureBox3
         // 
         this.pictureBox3.Image = global::CalvaFen.Properties.Resources.PP_logo_h_150x38;
         this.pictureBox3.Location = new System.Drawing.Point(8, 8);
         this.pictureBox3.Name = "pictureBox3";
         this.pictureBox3.Size = new System.Drawing.Size(150, 50);
         this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox3.TabIndex = 1;
         this.pictureBox3.TabStop = false;
         // 
         // PayPalButton
         // 
         this.PayPalButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.PayPalButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
         this.PayPalButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.PayPalButton.Location = new System.Drawing.Point(180, 8);
         this.PayPalButton.Margin = new System.Windows.Forms.Padding(2);
         this.PayPalButton.Name = "PayPalButton";
         this.PayPalButton.Size = new System.Drawing.Size(233, 56);
         this.PayPalButton.TabIndex = 77;
         this.PayPalButton.Text = "PayPal";
         this.PayPalButton.UseVisualStyleBackColor = false;
         this.PayPalButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // sebp
         // 
         this.sebp.BackColor = System.Drawing.Color.White;
         this.sebp.Controls.Add(this.pictureBox4);
         this.sebp.Controls.Add(this.SEBButton);
         this.sebp.Location = new System.Drawing.Point(23, 315);
         this.sebp.Name = "sebp";
         this.sebp.Size = new System.Drawing.Size(490, 72);
         this.sebp.TabIndex = 91;
         // 
         // pictureBox4
         // 
         this.pictureBox4.Image = global::CalvaFen.Properties.Resources.seb_k_45mm150dpi;
         this.pictureBox4.Location = new System.Drawing.Point(8, 8);
         this.pictureBox4.Name = "pictureBox4";
         this.pictureBox4.Size = new System.Drawing.Size(150, 50);
         this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox4.TabIndex = 1;
         this.pictureBox4.TabStop = false;
         // 
         // SEBButton
         // 
         this.SEBButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.SEBButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.SEBButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.SEBButton.Location = new System.Drawing.Point(180, 8);
         this.SEBButton.Margin = new System.Windows.Forms.Padding(2);
         this.SEBButton.Name = "SEBButton";
         this.SEBButton.Size = new System.Drawing.Size(233, 56);
         this.SEBButton.TabIndex = 82;
         this.SEBButton.Text = "SEB";
         this.SEBButton.UseVisualStyleBackColor = false;
         this.SEBButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // SveaPanel
         // 
         this.SveaPanel.BackColor = System.Drawing.Color.White;
         this.SveaPanel.Controls.Add(this.SveaBtn);
         this.SveaPanel.Controls.Add(this.pictureBox12);
         this.SveaPanel.Location = new System.Drawing.Point(519, 315);
         this.SveaPanel.Name = "SveaPanel";
         this.SveaPanel.Size = new System.Drawing.Size(490, 72);
         this.SveaPanel.TabIndex = 98;
         // 
         // SveaBtn
         // 
         this.SveaBtn.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.SveaBtn.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
         this.SveaBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.SveaBtn.Location = new System.Drawing.Point(180, 8);
         this.SveaBtn.Margin = new System.Windows.Forms.Padding(2);
         this.SveaBtn.Name = "SveaBtn";
         this.SveaBtn.Size = new System.Drawing.Size(233, 56);
         this.SveaBtn.TabIndex = 84;
         this.SveaBtn.Text = "Svea";
         this.SveaBtn.UseVisualStyleBackColor = false;
         this.SveaBtn.Click += new System.EventHandler(this.SveaBtn_Click);
         // 
         // pictureBox12
         // 
         this.pictureBox12.Image = global::CalvaFen.Properties.Resources.svea;
         this.pictureBox12.Location = new System.Drawing.Point(8, 8);
         this.pictureBox12.Name = "pictureBox12";
         this.pictureBox12.Size = new System.Drawing.Size(149, 43);
         this.pictureBox12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox12.TabIndex = 1;
         this.pictureBox12.TabStop = false;
         // 
         // swedbankp
         // 
         this.swedbankp.BackColor = System.Drawing.Color.White;
         this.swedbankp.Controls.Add(this.SwedbankButton);
         this.swedbankp.Controls.Add(this.pictureBox6);
         this.swedbankp.Location = new System.Drawing.Point(23, 393);
         this.swedbankp.Name = "swedbankp";
         this.swedbankp.Size = new System.Drawing.Size(490, 72);
         this.swedbankp.TabIndex = 93;
         // 
         // SwedbankButton
         // 
         this.SwedbankButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.SwedbankButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
         this.SwedbankButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.SwedbankButton.Location = new System.Drawing.Point(180, 8);
         this.SwedbankButton.Margin = new System.Windows.Forms.Padding(2);
         this.SwedbankButton.Name = "SwedbankButton";
         this.SwedbankButton.Size = new System.Drawing.Size(233, 56);
         this.SwedbankButton.TabIndex = 84;
         this.SwedbankButton.Text = "Swedbank";
         this.SwedbankButton.UseVisualStyleBackColor = false;
         this.SwedbankButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // pictureBox6
         // 
         this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
         this.pictureBox6.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox6.InitialImage")));
         this.pictureBox6.Location = new System.Drawing.Point(8, 6);
         this.pictureBox6.Name = "pictureBox6";
         this.pictureBox6.Size = new System.Drawing.Size(167, 56);
         this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.pictureBox6.TabIndex = 1;
         this.pictureBox6.TabStop = false;
         // 
         // WalleyPanel
         // 
         this.WalleyPanel.BackColor = System.Drawing.Color.White;
         this.WalleyPanel.Controls.Add(this.pictureBox13);
         this.WalleyPanel.Controls.Add(this.WalleyButton);
         this.WalleyPanel.Location = new System.Drawing.Point(519, 393);
         this.WalleyPanel.Name = "WalleyPanel";
         this.WalleyPanel.Size = new System.Drawing.Size(490, 72);
         this.WalleyPanel.TabIndex = 94;
         // 
         // pictureBox13
         // 
         this.pictureBox13.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox13.Image")));
         this.pictureBox13.InitialImage = null;
         this.pictureBox13.Location = new System.Drawing.Point(9, 17);
         this.pictureBox13.Name = "pictureBox13";
         this.pictureBox13.Size = new System.Drawing.Size(149, 36);
         this.pictureBox13.TabIndex = 76;
         this.pictureBox13.TabStop = false;
         // 
         // WalleyButton
         // 
         this.WalleyButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.WalleyButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
         this.WalleyButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.WalleyButton.Location = new System.Drawing.Point(180, 8);
         this.WalleyButton.Margin = new System.Windows.Forms.Padding(2);
         this.WalleyButton.Name = "WalleyButton";
         this.WalleyButton.Size = new System.Drawing.Size(233, 56);
         this.WalleyButton.TabIndex = 84;
         this.WalleyButton.Text = "Walley";
         this.WalleyButton.UseVisualStyleBackColor = false;
         this.WalleyButton.Click += new System.EventHandler(this.ImportWalleyFiles_Click);
         // 
         // AdyenPanel
         // 
         this.AdyenPanel.BackColor = System.Drawing.Color.White;
         this.AdyenPanel.Controls.Add(this.AdyenPictureBox);
         this.AdyenPanel.Controls.Add(this.AdyenButton);
         this.AdyenPanel.Location = new System.Drawing.Point(23, 471);
         this.AdyenPanel.Name = "AdyenPanel";
         this.AdyenPanel.Size = new System.Drawing.Size(490, 72);
         this.AdyenPanel.TabIndex = 99;
         // 
         // AdyenPictureBox
         // 
         this.AdyenPictureBox.Image = global::CalvaFen.Properties.Resources.Adyen_liten_logga;
         this.AdyenPictureBox.Location = new System.Drawing.Point(8, 8);
         this.AdyenPictureBox.Name = "AdyenPictureBox";
         this.AdyenPictureBox.Size = new System.Drawing.Size(150, 61);
         this.AdyenPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
         this.AdyenPictureBox.TabIndex = 1;
         this.AdyenPictureBox.TabStop = false;
         // 
         // AdyenButton
         // 
         this.AdyenButton.AutoSize = true;
         this.AdyenButton.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.AdyenButton.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
         this.AdyenButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.AdyenButton.Location = new System.Drawing.Point(180, 8);
         this.AdyenButton.Margin = new System.Windows.Forms.Padding(2);
         this.AdyenButton.Name = "AdyenButton";
         this.AdyenButton.Size = new System.Drawing.Size(233, 56);
         this.AdyenButton.TabIndex = 80;
         this.AdyenButton.Text = "Adyen";
         this.AdyenButton.UseVisualStyleBackColor = false;
         this.AdyenButton.Click += new System.EventHandler(this.ImportFileButton_Click);
         // 
         // tabResults
         // 
         this.tabResults.Controls.Add(this.dgResult);
         this.tabResults.Controls.Add(this.pBottom);
         this.tabResults.Controls.Add(this.panel1);
         this.tabResults.Location = new System.Drawing.Point(4, 24);
         this.tabResults.Name = "tabResults";
         this.tabResults.Padding = new System.Windows.Forms.Padding(3);
         this.tabResults.Size = new System.Drawing.Size(1025, 537);
         this.tabResults.TabIndex = 1;
         this.tabResults.Text = "tabResults";
         this.tabResults.UseVisualStyleBackColor = true;
         // 
         // dgResult
         // 
         this.dgResult.AllowUserToAddRows = false;
         this.dgResult.AllowUserToDeleteRows = false;
         this.dgResult.AutoGenerateColumns = false;
         this.dgResult.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(222)))), ((int)(((byte)(234)))));
         this.dgResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         this.dgResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected,
            this.invoiceNrDataGridViewTextBoxColumn,
            this.TypeOfInvoice,
            this.orderNrDataGridViewTextBoxColumn,
            this.CustomerName,
            this.statusTextDataGridViewTextBoxColumn,
            this.referenceDataGridViewTextBoxColumn,
            this.paymentDateDataGridViewTextBoxColumn,
            this.DueDate,
            this.Currency,
            this.amountDataGridViewTextBoxColumn,
            this.Saldo,
            this.WriteOffAmount,
            this.FileAmount});
         this.dgResult.DataSource = this.bsResult;
         this.dgResult.Dock = System.Windows.Forms.DockStyle.Fill;
         this.dgResult.Location = new System.Drawing.Point(3, 116);
         this.dgResult.Name = "dgResult";
         this.dgResult.RowHeadersVisible = false;
         this.dgResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
         this.dgResult.Size = new System.Drawing.Size(1019, 327);
         this.dgResult.TabIndex = 0;
         this.dgResult.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgResult_CellPainting);
         this.dgResult.SelectionChanged += new System.EventHandler(this.DGResult_SelectionChanged);
         // 
         // Selected
         // 
         this.Selected.HeaderText = "";
         this.Selected.Name = "Selected";
         this.Selected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
         this.Selected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
         this.Selected.Width = 20;
         // 
         // invoiceNrDataGridViewTextBoxColumn
         // 
         this.invoiceNrDataGridViewTextBoxColumn.DataPropertyName = "InvoiceNr";
         dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
         this.invoiceNrDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
         this.invoiceNrDataGridViewTextBoxColumn.HeaderText = "Fakturanr.";
         this.invoiceNrDataGridViewTextBoxColumn.Name = "invoiceNrDataGridViewTextBoxColumn";
         this.invoiceNrDataGridViewTextBoxColumn.Width = 80;
         // 
         // TypeOfInvoice
         // 
         this.TypeOfInvoice.DataPropertyName = "TypeOfInvoice";
         this.TypeOfInvoice.HeaderText = "Typ";
         this.TypeOfInvoice.Name = "TypeOfInvoice";
         this.TypeOfInvoice.Width = 40;
         // 
         // orderNrDataGridViewTextBoxColumn
         // 
         this.orderNrDataGridViewTextBoxColumn.DataPropertyName = "OrderNr";
         dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
         this.orderNrDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
         this.orderNrDataGridViewTextBoxColumn.HeaderText = "Ordernr.";
         this.orderNrDataGridViewTextBoxColumn.Name = "orderNrDataGridViewTextBoxColumn";
         this.orderNrDataGridViewTextBoxColumn.Width = 80;
         // 
         // CustomerName
         // 
         this.CustomerName.DataPropertyName = "CustomerName";
         this.CustomerName.HeaderText = "Kund";
         this.CustomerName.Name = "CustomerName";
         this.CustomerName.ReadOnly = true;
         this.CustomerName.Width = 150;
         // 
         // statusTextDataGridViewTextBoxColumn
         // 
         this.statusTextDataGridViewTextBoxColumn.DataPropertyName = "StatusText";
         this.statusTextDataGridViewTextBoxColumn.HeaderText = "Status";
         this.statusTextDataGridViewTextBoxColumn.Name = "statusTextDataGridViewTextBoxColumn";
         this.statusTextDataGridViewTextBoxColumn.ReadOnly = true;
         this.statusTextDataGridViewTextBoxColumn.Width = 120;
         // 
         // referenceDataGridViewTextBoxColumn
         // 
         this.referenceDataGridViewTextBoxColumn.DataPropertyName = "Reference";
         this.referenceDataGridViewTextBoxColumn.HeaderText = "Referens";
         this.referenceDataGridViewTextBoxColumn.Name = "referenceDataGridViewTextBoxColumn";
         this.referenceDataGridViewTextBoxColumn.Width = 80;
         // 
         // paymentDateDataGridViewTextBoxColumn
         // 
         this.paymentDateDataGridViewTextBoxColumn.DataPropertyName = "PaymentDate";
         this.paymentDateDataGridViewTextBoxColumn.HeaderText = "Betaldatum";
         this.paymentDateDataGridViewTextBoxColumn.Name = "paymentDateDataGridViewTextBoxColumn";
         // 
         // DueDate
         // 
         this.DueDate.DataPropertyName = "DueDate";
         this.DueDate.HeaderText = "Förfallodatum";
         this.DueDate.Name = "DueDate";
         // 
         // Currency
         // 
         this.Currency.DataPropertyName = "Currency";
         dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
         this.Currency.DefaultCellStyle = dataGridViewCellStyle3;
         this.Currency.HeaderText = "Valuta";
         this.Currency.Name = "Currency";
         this.Currency.ReadOnly = true;
         this.Currency.Width = 50;
         // 
         // amountDataGridViewTextBoxColumn
         // 
         this.amountDataGridViewTextBoxColumn.DataPropertyName = "Amount";
         dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
         this.amountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
         this.amountDataGridViewTextBoxColumn.HeaderText = "Betalt belopp";
         this.amountDataGridViewTextBoxColumn.Name = "amountDataGridViewTextBoxColumn";
         // 
         // Saldo
         // 
         this.Saldo.DataPropertyName = "Saldo";
         dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
         this.Saldo.DefaultCellStyle = dataGridViewCellStyle5;
         this.Saldo.HeaderText = "Utgående saldo";
         this.Saldo.Name = "Saldo";
         // 
         // WriteOffAmount
         // 
         this.WriteOffAmount.DataPropertyName = "WriteOffAmount";
         dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
         this.WriteOffAmount.DefaultCellStyle = dataGridViewCellStyle6;
         this.WriteOffAmount.HeaderText = "Avskrivet belopp";
         this.WriteOffAmount.Name = "WriteOffAmount";
         // 
         // FileAmount
         // 
         this.FileAmount.DataPropertyName = "FileAmount";
         this.FileAmount.HeaderText = "Belopp i fil";
         this.FileAmount.Name = "FileAmount";
         // 
         // bsResult
         // 
         this.bsResult.DataSource = typeof(CalvaFen.Models.ImportResult);
         // 
         // pBottom
         // 
         this.pBottom.Controls.Add(this.btnExportExcel);
         this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.pBottom.Location = new System.Drawing.Point(3, 443);
         this.pBottom.Name = "pBottom";
         this.pBottom.Size = new System.Drawing.Size(1019, 91);
         this.pBottom.TabIndex = 1;
         // 
         // btnExportExcel
         // 
         this.btnExportExcel.BackColor = System.Drawing.Color.Beige;
         this.btnExportExcel.Image = ((System.Drawing.Image)(resources.GetObject("btnExportExcel.Image")));
         this.btnExportExcel.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
         this.btnExportExcel.Location = new System.Drawing.Point(5, 6);
         this.btnExportExcel.Name = "btnExportExcel";
         this.btnExportExcel.Size = new System.Drawing.Size(231, 80);
         this.btnExportExcel.TabIndex = 1;
         this.btnExportExcel.Text = "Exportera till Excel";
         this.btnExportExcel.UseVisualStyleBackColor = false;
         this.btnExportExcel.Click += new System.EventHandler(this.BtnExportExcel_Click);
         // 
         // panel1
         // 
         this.panel1.BackColor = System.Drawing.SystemColors.Control;
         this.panel1.Controls.Add(this.groupBox2);
         this.panel1.Controls.Add(this.button1);
         this.panel1.Controls.Add(this.groupBox1);
         this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel1.Location = new System.Drawing.Point(3, 3);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(1019, 113);
         this.panel1.TabIndex = 2;
         // 
         // groupBox2
         // 
         this.groupBox2.Controls.Add(this.label2);
         this.groupBox2.Controls.Add(this.label12);
         this.groupBox2.Controls.Add(this.label1);
         this.groupBox2.Controls.Add(this.lDiffOfSelected);
         this.groupBox2.Controls.Add(this.lCountSelected);
         this.groupBox2.Controls.Add(this.labelSumOfSelected);
         this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.groupBox2.Location = new System.Drawing.Point(161, 9);
         this.groupBox2.Name = "groupBox2";
         this.groupBox2.Size = new System.Drawing.Size(381, 98);
         this.groupBox2.TabIndex = 13;
         this.groupBox2.TabStop = false;
         this.groupBox2.Text = "Resultat";
         // 
         // label2
         // 
         this.label2.AutoSize = true;
         this.label2.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label2.Location = new System.Drawing.Point(76, 19);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(135, 21);
         this.label2.TabIndex = 0;
         this.label2.Text = "Antal markerade:";
         // 
         // label12
         // 
         this.label12.AutoSize = true;
         this.label12.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label12.Location = new System.Drawing.Point(34, 67);
         this.label12.Name = "label12";
         this.label12.Size = new System.Drawing.Size(177, 21);
         this.label12.TabIndex = 0;
         this.label12.Text = "Diff (inbet.) markerade:";
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label1.Location = new System.Drawing.Point(7, 43);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(204, 21);
         this.label1.TabIndex = 0;
         this.label1.Text = "Summa (inbet.) markerade:";
         // 
         // lDiffOfSelected
         // 
         this.lDiffOfSelected.AutoSize = true;
         this.lDiffOfSelected.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
         this.lDiffOfSelected.Location = new System.Drawing.Point(260, 67);
         this.lDiffOfSelected.Name = "lDiffOfSelected";
         this.lDiffOfSelected.Size = new System.Drawing.Size(40, 21);
         this.lDiffOfSelected.TabIndex = 0;
         this.lDiffOfSelected.Text = "N/A";
         // 
         // lCountSelected
         // 
         this.lCountSelected.AutoSize = true;
         this.lCountSelected.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
         this.lCountSelected.Location = new System.Drawing.Point(260, 19);
         this.lCountSelected.Name = "lCountSelected";
         this.lCountSelected.Size = new System.Drawing.Size(40, 21);
         this.lCountSelected.TabIndex = 0;
         this.lCountSelected.Text = "N/A";
         this.lCountSelected.Click += new System.EventHandler(this.lCountSelected_Click);
         // 
         // labelSumOfSelected
         // 
         this.labelSumOfSelected.AutoSize = true;
         this.labelSumOfSelected.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
         this.labelSumOfSelected.Location = new System.Drawing.Point(260, 43);
         this.labelSumOfSelected.Name = "labelSumOfSelected";
         this.labelSumOfSelected.Size = new System.Drawing.Size(40, 21);
         this.labelSumOfSelected.TabIndex = 0;
         this.labelSumOfSelected.Text = "N/A";
         // 
         // button1
         // 
         this.button1.BackColor = System.Drawing.Color.DarkSeaGreen;
         this.button1.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.button1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
         this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
         this.button1.Location = new System.Drawing.Point(5, 20);
         this.button1.Name = "button1";
         this.button1.Size = new System.Drawing.Size(150, 77);
         this.button1.TabIndex = 10;
         this.button1.Text = "Tillbaka";
         this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.button1.UseVisualStyleBackColor = false;
         this.button1.Click += new System.EventHandler(this.GoBackToImport);
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.label6);
         this.groupBox1.Controls.Add(this.label5);
         this.groupBox1.Controls.Add(this.label4);
         this.groupBox1.Controls.Add(this.label3);
         this.groupBox1.Controls.Add(this.label10);
         this.groupBox1.Controls.Add(this.label9);
         this.groupBox1.Controls.Add(this.label8);
         this.groupBox1.Controls.Add(this.label7);
         this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(90)))), ((int)(((byte)(150)))));
         this.groupBox1.Location = new System.Drawing.Point(547, 9);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(476, 98);
         this.groupBox1.TabIndex = 11;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "Fil";
         // 
         // label6
         // 
         this.label6.AutoSize = true;
         this.label6.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label6.Location = new System.Drawing.Point(36, 44);
         this.label6.Name = "label6";
         this.label6.Size = new System.Drawing.Size(68, 21);
         this.label6.TabIndex = 5;
         this.label6.Text = "Summa:";
         // 
         // label5
         // 
         this.label5.AutoSize = true;
         this.label5.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label5.Location = new System.Drawing.Point(7, 19);
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size(96, 21);
         this.label5.TabIndex = 4;
         this.label5.Text = "Antal rader:";
         // 
         // label4
         // 
         this.label4.AutoSize = true;
         this.label4.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
         this.label4.Location = new System.Drawing.Point(134, 43);
         this.label4.Name = "label4";
         this.label4.Size = new System.Drawing.Size(40, 21);
         this.label4.TabIndex = 3;
         this.label4.Text = "N/A";
         // 
         // label3
         // 
         this.label3.AutoSize = true;
         this.label3.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
         this.label3.Location = new System.Drawing.Point(133, 18);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(40, 21);
         this.label3.TabIndex = 2;
         this.label3.Text = "N/A";
         this.label3.Click += new System.EventHandler(this.label3_Click);
         // 
         // label10
         // 
         this.label10.AutoSize = true;
         this.label10.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label10.Location = new System.Drawing.Point(233, 19);
         this.label10.Name = "label10";
         this.label10.Size = new System.Drawing.Size(116, 21);
         this.label10.TabIndex = 9;
         this.label10.Text = "Summa Kredit:";
         // 
         // label9
         // 
         this.label9.AutoSize = true;
         this.label9.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label9.Location = new System.Drawing.Point(234, 43);
         this.label9.Name = "label9";
         this.label9.Size = new System.Drawing.Size(115, 21);
         this.label9.TabIndex = 8;
         this.label9.Text = "Summa Debet:";
         // 
         // label8
         // 
         this.label8.AutoSize = true;
         this.label8.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
         this.label8.Location = new System.Drawing.Point(374, 19);
         this.label8.Name = "label8";
         this.label8.Size = new System.Drawing.Size(40, 21);
         this.label8.TabIndex = 7;
         this.label8.Text = "N/A";
         // 
         // label7
         // 
         this.label7.AutoSize = true;
         this.label7.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
         this.label7.Location = new System.Drawing.Point(374, 43);
         this.label7.Name = "label7";
         this.label7.Size = new System.Drawing.Size(40, 21);
         this.label7.TabIndex = 6;
         this.label7.Text = "N/A";
         // 
         // bindingSource1
         // 
         this.bindingSource1.DataSource = typeof(CalvaFen.Models.ImportResult);
         // 
         // AppForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.AutoScroll = true;
         this.BackColor = System.Drawing.Color.White;
         this.ClientSize = new System.Drawing.Size(1033, 663);
         this.Controls.Add(this.tcontrol);
         this.Controls.Add(this.OverpaymentsGV);
         this.Controls.Add(this.LogoTopStrip);
         this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.HideOnClose = true;
         this.Margin = new System.Windows.Forms.Padding(2);
         this.Name = "AppForm";
         this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
         this.ShowIcon = false;
         this.Text = "%TITEL";
         this.Load += new System.EventHandler(this.AppForm_Load);
         ((System.ComponentModel.ISupportInitialize)(this.OverpaymentsGV)).EndInit();
         this.LogoTopStrip.ResumeLayout(false);
         this.LogoTopStrip.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
         this.tcontrol.ResumeLayout(false);
         this.tabOverview.ResumeLayout(false);
         this.tabOverview.PerformLayout();
         this.fpmodules.ResumeLayout(false);
         this.amazonp.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
         this.bgmaxp.ResumeLayout(false);
         this.bgmaxp.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
         this.cdonp.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
         this.dibsp.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
         this.klarnap.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
         this.netsp.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
         this.payexp.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
         this.paypalp.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
         this.sebp.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
         this.SveaPanel.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
         this.swedbankp.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
         this.WalleyPanel.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
         this.AdyenPanel.ResumeLayout(false);
         this.AdyenPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.AdyenPictureBox)).EndInit();
         this.tabResults.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.dgResult)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.bsResult)).EndInit();
         this.pBottom.ResumeLayout(false);
         this.panel1.ResumeLayout(false);
         this.groupBox2.ResumeLayout(false);
         this.groupBox2.PerformLayout();
         this.groupBox1.ResumeLayout(false);
         this.groupBox1.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      private System.Windows.Forms.OpenFileDialog OpenFileDialog;
      private System.Windows.Forms.DataGridView OverpaymentsGV;
      private System.Windows.Forms.Button NetAcceptButton;
      private System.Windows.Forms.Button PayExButton;
      private System.Windows.Forms.Button PayPalButton;
      private System.Windows.Forms.Panel LogoTopStrip;
      private System.Windows.Forms.Label AppTitleLabel;
      private System.Windows.Forms.PictureBox LogoPictureBox;
      private System.Windows.Forms.Button BGMaxButton;
      private System.Windows.Forms.Button KlarnaButton;
      private System.Windows.Forms.Button SEBButton;
      private System.Windows.Forms.Panel bgmaxp;
      private System.Windows.Forms.PictureBox pictureBox1;
      private System.Windows.Forms.Panel paypalp;
      private System.Windows.Forms.PictureBox pictureBox3;
      private System.Windows.Forms.Panel payexp;
      private System.Windows.Forms.PictureBox pictureBox5;
      private System.Windows.Forms.Panel klarnap;
      private System.Windows.Forms.PictureBox pictureBox2;
      private System.Windows.Forms.Panel sebp;
      private System.Windows.Forms.PictureBox pictureBox4;
      private System.Windows.Forms.Panel netsp;
      private System.Windows.Forms.PictureBox pictureBox7;
      private System.Windows.Forms.Panel swedbankp;
      private System.Windows.Forms.Button SwedbankButton;
      private System.Windows.Forms.PictureBox pictureBox6;
      private CalvaFen.UserControls.TablessControl tcontrol;
      private System.Windows.Forms.TabPage tabOverview;
      private System.Windows.Forms.TabPage tabResults;
      private System.Windows.Forms.Panel pBottom;
      private System.Windows.Forms.DataGridView dgResult;
      private System.Windows.Forms.BindingSource bsResult;
      private System.Windows.Forms.Button btnExportExcel;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Label label7;
      private System.Windows.Forms.Label label8;
      private System.Windows.Forms.Label label9;
      private System.Windows.Forms.Label label10;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.Label label6;
      private System.Windows.Forms.Button button1;
      private System.Windows.Forms.SaveFileDialog saveFileDialog1;
      private System.Windows.Forms.BindingSource bindingSource1;
      private System.Windows.Forms.DataGridViewCheckBoxColumn Selected;
      private System.Windows.Forms.DataGridViewTextBoxColumn invoiceNrDataGridViewTextBoxColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn TypeOfInvoice;
      private System.Windows.Forms.DataGridViewTextBoxColumn orderNrDataGridViewTextBoxColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn CustomerName;
      private System.Windows.Forms.DataGridViewTextBoxColumn statusTextDataGridViewTextBoxColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn referenceDataGridViewTextBoxColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn paymentDateDataGridViewTextBoxColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn DueDate;
      private System.Windows.Forms.DataGridViewTextBoxColumn Currency;
      private System.Windows.Forms.DataGridViewTextBoxColumn amountDataGridViewTextBoxColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn Saldo;
      private System.Windows.Forms.DataGridViewTextBoxColumn WriteOffAmount;
      private System.Windows.Forms.DataGridViewTextBoxColumn FileAmount;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.GroupBox groupBox2;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.Label label12;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label lDiffOfSelected;
      private System.Windows.Forms.Label lCountSelected;
      private System.Windows.Forms.Label labelSumOfSelected;
      private System.Windows.Forms.Panel cdonp;
      private System.Windows.Forms.Button CDONButton;
      private System.Windows.Forms.PictureBox pictureBox8;
      private System.Windows.Forms.FlowLayoutPanel fpmodules;
      private System.Windows.Forms.Panel amazonp;
      private System.Windows.Forms.Button AmazonButton;
      private System.Windows.Forms.PictureBox pictureBox9;
      private System.Windows.Forms.Panel dibsp;
      private System.Windows.Forms.Button DIBSButton;
      private System.Windows.Forms.PictureBox pictureBox10;
      private System.Windows.Forms.Panel pHeader;
      private System.Windows.Forms.PictureBox pictureBox11;
      private System.Windows.Forms.ImageList imageList1;
      private System.Windows.Forms.Panel SveaPanel;
      private System.Windows.Forms.Button SveaBtn;
      private System.Windows.Forms.PictureBox pictureBox12;
      private System.Windows.Forms.Panel WalleyPanel;
      private System.Windows.Forms.Button WalleyButton;
      private System.Windows.Forms.PictureBox pictureBox13;
      private System.Windows.Forms.Panel AdyenPanel;
      private System.Windows.Forms.PictureBox AdyenPictureBox;
      private System.Windows.Forms.Button AdyenButton;
   }
}
