/*
 * Shows miscellaneous application settings in one scrolling panel and binds its fields in two
 * ways. The designer binds the payment-code fields and the payment-type grid through the
 * bindingsource field. The Load handler binds the search and age fields straight to the global
 * settings object. Entering a row in the payment-type grid points the lower grid at that row's
 * per-currency list, so the lower grid shows data only after a row has been entered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalvaFen.DataTypes;

namespace CalvaFen.UserControls
{
    public class MiscSettingsControl : UserControl
    {
        private IContainer components;
        /// <summary>
        /// This field is public, so its DataSource can be replaced from outside the control. The
        /// designer gives it only the StdAppSettings type, so fields bound through it show no
        /// values until an instance is assigned.
        /// </summary>
        public BindingSource bindingsource;
        private GroupBox OtherGroupbox;
        private Label CustPaymCodeLabel;
        private TextBox CustPaymCodeTB;
        private TextBox CurrencyCodeTB;
        private Label CurrencyCodeLabel;
        private CheckBox CreateInvoiceCB;
        private TextBox textBox2;
        private Label label3;
        private TextBox textBox1;
        private Label label1;
        private DataGridView dataGridView1;
        private Label label4;
        private GroupBox groupBox2;
        private CheckBox cbSearchOrder;
        private CheckBox cbSearchInvoice;
        private CheckBox cbSearchCustomerOrderNo;
        private CheckBox cbAllowCredits;
        private GroupBox groupBox1;
        private TextBox textBox3;
        private Label label2;
        private TextBox textBox4;
        private Label label5;
        private CheckBox cbSearchYourRef;
        private DataGridView dataGridView2;
        private Label label6;
        private DataGridViewTextBoxColumn paymentCodeCurrencyCodeDataGridViewTextBoxColumn;
        private TextBox AdjustmentCodeFeeTB;
        private Label label7;
        private CheckBox cbSearchContractNo;
        private TextBox CustPaymCodeTaxTB;
        private Label label8;
        private DataGridViewTextBoxColumn paymentTypeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn paymentCodeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn paymentCodeTaxDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn adjustmentCodeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn thresholdDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn DivideAmountWith;
        private DataGridViewTextBoxColumn CurrencyCode;
        private DataGridViewTextBoxColumn PaymentCode;
        private DataGridViewTextBoxColumn PaymentCodeTax;
        private DataGridViewTextBoxColumn AdjustmentCodeFee;
        private CheckBox cbSearchText3;
        private CheckBox cbSearchText2;
        private CheckBox cbSearchText1;
        private TextBox textBoxSearchWithPrefix;
        private Label searchWithPrefix;

        public MiscSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These bindings write each change back to the settings object at once
        /// (OnPropertyChanged), not when focus leaves the control. A second run of this handler
        /// would bind the same control properties again, which the binding collections reject.
        /// </summary>
        private void MiscSettingsControl_Load(object sender, EventArgs e)
        {
            StdAppSettings settings = Globals.Instance.Settings;

            this.cbSearchInvoice.DataBindings.Add(new Binding("Checked", settings, "SearchRefOnInvoice", true, DataSourceUpdateMode.OnPropertyChanged));
            this.cbSearchOrder.DataBindings.Add(new Binding("Checked", settings, "SearchRefOnOrder", true, DataSourceUpdateMode.OnPropertyChanged));
            this.cbSearchContractNo.DataBindings.Add(new Binding("Checked", settings, "SearchContractNo", true, DataSourceUpdateMode.OnPropertyChanged));
            this.cbSearchCustomerOrderNo.DataBindings.Add(new Binding("Checked", settings, "SearchCustomerOrderNo", true, DataSourceUpdateMode.OnPropertyChanged));
            this.cbSearchYourRef.DataBindings.Add(new Binding("Checked", settings, "SearchYourRef", true, DataSourceUpdateMode.OnPropertyChanged));
            
            this.cbSearchText1.DataBindings.Add(new Binding("Checked", settings, "SearchRefOnOrderText1", true, DataSourceUpdateMode.OnPropertyChanged));
            this.cbSearchText2.DataBindings.Add(new Binding("Checked", settings, "SearchRefOnOrderText2", true, DataSourceUpdateMode.OnPropertyChanged));
            this.cbSearchText3.DataBindings.Add(new Binding("Checked", settings, "SearchRefOnOrderText3", true, DataSourceUpdateMode.OnPropertyChanged));

            this.cbAllowCredits.DataBindings.Add(new Binding("Checked", settings, "AllowCredits", true, DataSourceUpdateMode.OnPropertyChanged));
            textBox3.DataBindings.Add(new Binding("Text", settings, "MaxInvoiceAge", true, DataSourceUpdateMode.OnPropertyChanged));
            textBox4.DataBindings.Add(new Binding("Text", settings, "MaxOrderAge", true, DataSourceUpdateMode.OnPropertyChanged));
            textBoxSearchWithPrefix.DataBindings.Add(new Binding("Text", settings, "SearchWithPrefix", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Keeps the lower grid in step with the entered payment-type row. If a row's bound item is
        /// not a PaymentTypeSettings, dataGridView2 keeps showing the previous row's list.
        /// </summary>
        private void dataGridView1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            PaymentTypeSettings pts = dataGridView1.Rows[e.RowIndex].DataBoundItem as PaymentTypeSettings;
            if (pts != null)
            {
                // A new BindingSource is made on each row entry, so edits in the lower grid go to
                // the entered row's PaymentCodeCurrencyCode object.
                this.dataGridView2.DataSource = new BindingSource() { DataSource = pts.PaymentCodeCurrencyCode };
            }
        }

        /// <summary>
        /// Disposing components also disposes bindingsource, because it was created inside that
        /// container. The child controls are disposed by the base call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Top-docked controls stack in reverse order of their Controls.Add calls, so groupBox2,
        /// added last, sits at y=0. Its height of 158 puts groupBox1 at 158, adding 115 puts
        /// OtherGroupbox at 273, and adding 121 puts label4 at 394. Adding 23 puts dataGridView1 at
        /// 417 and adding 218 puts label6 at 635, while dataGridView2 docks to the bottom.
        /// Reordering the Add calls reorders the panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OtherGroupbox = new System.Windows.Forms.GroupBox();
            this.CustPaymCodeTaxTB = new System.Windows.Forms.TextBox();
            this.bindingsource = new System.Windows.Forms.BindingSource(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this.AdjustmentCodeFeeTB = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CurrencyCodeTB = new System.Windows.Forms.TextBox();
            this.CurrencyCodeLabel = new System.Windows.Forms.Label();
            this.CustPaymCodeTB = new System.Windows.Forms.TextBox();
            this.CustPaymCodeLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbAllowCredits = new System.Windows.Forms.CheckBox();
            this.CreateInvoiceCB = new System.Windows.Forms.CheckBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.paymentTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paymentCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.paymentCodeTaxDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.adjustmentCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.thresholdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DivideAmountWith = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxSearchWithPrefix = new System.Windows.Forms.TextBox();
            this.searchWithPrefix = new System.Windows.Forms.Label();
            this.cbSearchText3 = new System.Windows.Forms.CheckBox();
            this.cbSearchText2 = new System.Windows.Forms.CheckBox();
            this.cbSearchText1 = new System.Windows.Forms.CheckBox();
            this.cbSearchContractNo = new System.Windows.Forms.CheckBox();
            this.cbSearchYourRef = new System.Windows.Forms.CheckBox();
            this.cbSearchCustomerOrderNo = new System.Windows.Forms.CheckBox();
            this.cbSearchOrder = new System.Windows.Forms.CheckBox();
            this.cbSearchInvoice = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.CurrencyCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PaymentCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PaymentCodeTax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AdjustmentCodeFee = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label6 = new System.Windows.Forms.Label();
            this.OtherGroupbox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.SuspendLayout();
            // OtherGroupbox
            this.OtherGroupbox.BackColor = System.Drawing.SystemColors.Control;
            this.OtherGroupbox.Controls.Add(this.CustPaymCodeTaxTB);
            this.OtherGroupbox.Controls.Add(this.label8);
            this.OtherGroupbox.Controls.Add(this.AdjustmentCodeFeeTB);
            this.OtherGroupbox.Controls.Add(this.label7);
            this.OtherGroupbox.Controls.Add(this.textBox2);
            this.OtherGroupbox.Controls.Add(this.label3);
            this.OtherGroupbox.Controls.Add(this.textBox1);
            this.OtherGroupbox.Controls.Add(this.label1);
            this.OtherGroupbox.Controls.Add(this.CurrencyCodeTB);
            this.OtherGroupbox.Controls.Add(this.CurrencyCodeLabel);
            this.OtherGroupbox.Controls.Add(this.CustPaymCodeTB);
            this.OtherGroupbox.Controls.Add(this.CustPaymCodeLabel);
            this.OtherGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.OtherGroupbox.Location = new System.Drawing.Point(0, 273);
            this.OtherGroupbox.Name = "OtherGroupbox";
            this.OtherGroupbox.Size = new System.Drawing.Size(617, 121);
            this.OtherGroupbox.TabIndex = 4;
            this.OtherGroupbox.TabStop = false;
            this.OtherGroupbox.Text = " Andra inställningar ";
            // CustPaymCodeTaxTB
            this.CustPaymCodeTaxTB.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingsource, "CustomerPaymentPaymentCodeTax", true));
            this.CustPaymCodeTaxTB.Location = new System.Drawing.Point(230, 34);
            this.CustPaymCodeTaxTB.Name = "CustPaymCodeTaxTB";
            this.CustPaymCodeTaxTB.Size = new System.Drawing.Size(81, 20);
            this.CustPaymCodeTaxTB.TabIndex = 14;
            // bindingsource
            this.bindingsource.DataSource = typeof(CalvaFen.DataTypes.StdAppSettings);
            // label8
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(228, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(106, 13);
            this.label8.TabIndex = 13;
            this.label8.Text = "Kundinbet.kod moms";
            // AdjustmentCodeFeeTB
            this.AdjustmentCodeFeeTB.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingsource, "CustomerPaymentAdjustmentCodeFee", true));
            this.AdjustmentCodeFeeTB.Location = new System.Drawing.Point(339, 34);
            this.AdjustmentCodeFeeTB.Name = "AdjustmentCodeFeeTB";
            this.AdjustmentCodeFeeTB.Size = new System.Drawing.Size(81, 20);
            this.AdjustmentCodeFeeTB.TabIndex = 12;
            // label7
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(336, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(121, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "Bortskrivningskod &Avgift";
            // textBox2
            this.textBox2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingsource, "CustomerPaymentThreshold", true));
            this.textBox2.Location = new System.Drawing.Point(557, 34);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(81, 20);
            this.textBox2.TabIndex = 10;
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(555, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(149, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "&Högsta värde för bortskrivning";
            // textBox1
            this.textBox1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingsource, "CustomerPaymentAdjustmentCode", true));
            this.textBox1.Location = new System.Drawing.Point(457, 34);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(81, 20);
            this.textBox1.TabIndex = 8;
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(455, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "&Bortskrivningskod";
            // CurrencyCodeTB
            this.CurrencyCodeTB.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingsource, "CurrencyCode", true));
            this.CurrencyCodeTB.Location = new System.Drawing.Point(10, 88);
            this.CurrencyCodeTB.Name = "CurrencyCodeTB";
            this.CurrencyCodeTB.Size = new System.Drawing.Size(81, 20);
            this.CurrencyCodeTB.TabIndex = 3;
            // CurrencyCodeLabel
            this.CurrencyCodeLabel.AutoSize = true;
            this.CurrencyCodeLabel.Location = new System.Drawing.Point(6, 72);
            this.CurrencyCodeLabel.Name = "CurrencyCodeLabel";
            this.CurrencyCodeLabel.Size = new System.Drawing.Size(212, 13);
            this.CurrencyCodeLabel.TabIndex = 2;
            this.CurrencyCodeLabel.Text = "Valutakod för inbetalningar (om nödvändigt)";
            // CustPaymCodeTB
            this.CustPaymCodeTB.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingsource, "CustomerPaymentPaymentCode", true));
            this.CustPaymCodeTB.Location = new System.Drawing.Point(143, 34);
            this.CustPaymCodeTB.Name = "CustPaymCodeTB";
            this.CustPaymCodeTB.Size = new System.Drawing.Size(81, 20);
            this.CustPaymCodeTB.TabIndex = 1;
            // CustPaymCodeLabel
            this.CustPaymCodeLabel.AutoSize = true;
            this.CustPaymCodeLabel.Location = new System.Drawing.Point(141, 18);
            this.CustPaymCodeLabel.Name = "CustPaymCodeLabel";
            this.CustPaymCodeLabel.Size = new System.Drawing.Size(76, 13);
            this.CustPaymCodeLabel.TabIndex = 0;
            this.CustPaymCodeLabel.Text = "&Kundinbet.kod";
            // label4
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Location = new System.Drawing.Point(0, 394);
            this.label4.Name = "label4";
            this.label4.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.label4.Size = new System.Drawing.Size(182, 23);
            this.label4.TabIndex = 6;
            this.label4.Text = "Anpassade inställningar per betalsätt:";
            // cbAllowCredits
            this.cbAllowCredits.AutoSize = true;
            this.cbAllowCredits.Location = new System.Drawing.Point(8, 44);
            this.cbAllowCredits.Name = "cbAllowCredits";
            this.cbAllowCredits.Size = new System.Drawing.Size(192, 17);
            this.cbAllowCredits.TabIndex = 11;
            this.cbAllowCredits.Text = "Tillåt utbetalningar på kreditfakturor";
            this.cbAllowCredits.UseVisualStyleBackColor = true;
            // CreateInvoiceCB
            this.CreateInvoiceCB.AutoSize = true;
            this.CreateInvoiceCB.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bindingsource, "CreateInvoicesForStandaloneOrders", true));
            this.CreateInvoiceCB.Location = new System.Drawing.Point(8, 21);
            this.CreateInvoiceCB.Name = "CreateInvoiceCB";
            this.CreateInvoiceCB.Size = new System.Drawing.Size(303, 17);
            this.CreateInvoiceCB.TabIndex = 6;
            this.CreateInvoiceCB.Text = "Skapa fakturor för de order som betalts men saknar faktura";
            this.CreateInvoiceCB.UseVisualStyleBackColor = true;
            // dataGridView1
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.paymentTypeDataGridViewTextBoxColumn,
            this.paymentCodeDataGridViewTextBoxColumn,
            this.paymentCodeTaxDataGridViewTextBoxColumn,
            this.dataGridViewTextBoxColumn1,
            this.adjustmentCodeDataGridViewTextBoxColumn,
            this.thresholdDataGridViewTextBoxColumn,
            this.DivideAmountWith});
            this.dataGridView1.DataMember = "PaymentTypes";
            this.dataGridView1.DataSource = this.bindingsource;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView1.Location = new System.Drawing.Point(0, 417);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(617, 218);
            this.dataGridView1.TabIndex = 5;
            this.dataGridView1.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_RowEnter);
            // paymentTypeDataGridViewTextBoxColumn
            this.paymentTypeDataGridViewTextBoxColumn.DataPropertyName = "PaymentTypeName";
            this.paymentTypeDataGridViewTextBoxColumn.HeaderText = "Typ";
            this.paymentTypeDataGridViewTextBoxColumn.Name = "paymentTypeDataGridViewTextBoxColumn";
            this.paymentTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // paymentCodeDataGridViewTextBoxColumn
            this.paymentCodeDataGridViewTextBoxColumn.DataPropertyName = "PaymentCode";
            this.paymentCodeDataGridViewTextBoxColumn.HeaderText = "Kundinbetalnings- kod";
            this.paymentCodeDataGridViewTextBoxColumn.Name = "paymentCodeDataGridViewTextBoxColumn";
            // paymentCodeTaxDataGridViewTextBoxColumn
            this.paymentCodeTaxDataGridViewTextBoxColumn.DataPropertyName = "PaymentCodeTax";
            this.paymentCodeTaxDataGridViewTextBoxColumn.HeaderText = "Kundinbetalnings- kod moms";
            this.paymentCodeTaxDataGridViewTextBoxColumn.Name = "paymentCodeTaxDataGridViewTextBoxColumn";
            // dataGridViewTextBoxColumn1
            this.dataGridViewTextBoxColumn1.DataPropertyName = "AdjustmentCodeFee";
            this.dataGridViewTextBoxColumn1.HeaderText = "Bortskrivningskod Avgift";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // adjustmentCodeDataGridViewTextBoxColumn
            this.adjustmentCodeDataGridViewTextBoxColumn.DataPropertyName = "AdjustmentCode";
            this.adjustmentCodeDataGridViewTextBoxColumn.HeaderText = "Bortskrivningskod";
            this.adjustmentCodeDataGridViewTextBoxColumn.Name = "adjustmentCodeDataGridViewTextBoxColumn";
            // thresholdDataGridViewTextBoxColumn
            this.thresholdDataGridViewTextBoxColumn.DataPropertyName = "Threshold";
            this.thresholdDataGridViewTextBoxColumn.HeaderText = "Högsta värde för avskrivning";
            this.thresholdDataGridViewTextBoxColumn.Name = "thresholdDataGridViewTextBoxColumn";
            // DivideAmountWith
            this.DivideAmountWith.DataPropertyName = "DivideAmountWith";
            this.DivideAmountWith.HeaderText = "Dela belopp med";
            this.DivideAmountWith.Name = "DivideAmountWith";
            this.DivideAmountWith.Width = 75;
            // groupBox2
            this.groupBox2.Controls.Add(this.textBoxSearchWithPrefix);
            this.groupBox2.Controls.Add(this.searchWithPrefix);
            this.groupBox2.Controls.Add(this.cbSearchText3);
            this.groupBox2.Controls.Add(this.cbSearchText2);
            this.groupBox2.Controls.Add(this.cbSearchText1);
            this.groupBox2.Controls.Add(this.cbSearchContractNo);
            this.groupBox2.Controls.Add(this.cbSearchYourRef);
            this.groupBox2.Controls.Add(this.cbSearchCustomerOrderNo);
            this.groupBox2.Controls.Add(this.cbSearchOrder);
            this.groupBox2.Controls.Add(this.cbSearchInvoice);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(617, 158);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Hitta dokument genom:";
            // textBoxSearchWithPrefix
            this.textBoxSearchWithPrefix.Location = new System.Drawing.Point(6, 125);
            this.textBoxSearchWithPrefix.Name = "textBoxSearchWithPrefix";
            this.textBoxSearchWithPrefix.Size = new System.Drawing.Size(100, 20);
            this.textBoxSearchWithPrefix.TabIndex = 8;
            // searchWithPrefix
            this.searchWithPrefix.AutoSize = true;
            this.searchWithPrefix.Location = new System.Drawing.Point(3, 108);
            this.searchWithPrefix.Name = "searchWithPrefix";
            this.searchWithPrefix.Size = new System.Drawing.Size(179, 13);
            this.searchWithPrefix.TabIndex = 7;
            this.searchWithPrefix.Text = "Sök med prefix för (Paypal och Nets)";
            // cbSearchText3
            this.cbSearchText3.AutoSize = true;
            this.cbSearchText3.Location = new System.Drawing.Point(339, 88);
            this.cbSearchText3.Name = "cbSearchText3";
            this.cbSearchText3.Size = new System.Drawing.Size(105, 17);
            this.cbSearchText3.TabIndex = 6;
            this.cbSearchText3.Text = "Sök efter \"text3\"";
            this.cbSearchText3.UseVisualStyleBackColor = true;
            // cbSearchText2
            this.cbSearchText2.AutoSize = true;
            this.cbSearchText2.Location = new System.Drawing.Point(175, 88);
            this.cbSearchText2.Name = "cbSearchText2";
            this.cbSearchText2.Size = new System.Drawing.Size(105, 17);
            this.cbSearchText2.TabIndex = 5;
            this.cbSearchText2.Text = "Sök efter \"text2\"";
            this.cbSearchText2.UseVisualStyleBackColor = true;
            // cbSearchText1
            this.cbSearchText1.AutoSize = true;
            this.cbSearchText1.Location = new System.Drawing.Point(6, 88);
            this.cbSearchText1.Name = "cbSearchText1";
            this.cbSearchText1.Size = new System.Drawing.Size(105, 17);
            this.cbSearchText1.TabIndex = 4;
            this.cbSearchText1.Text = "Sök efter \"text1\"";
            this.cbSearchText1.UseVisualStyleBackColor = true;
            // cbSearchContractNo
            this.cbSearchContractNo.AutoSize = true;
            this.cbSearchContractNo.Location = new System.Drawing.Point(6, 65);
            this.cbSearchContractNo.Name = "cbSearchContractNo";
            this.cbSearchContractNo.Size = new System.Drawing.Size(163, 17);
            this.cbSearchContractNo.TabIndex = 3;
            this.cbSearchContractNo.Text = "Sök efter \"kontraktsnummer\"";
            this.cbSearchContractNo.UseVisualStyleBackColor = true;
            // cbSearchYourRef
            this.cbSearchYourRef.AutoSize = true;
            this.cbSearchYourRef.Location = new System.Drawing.Point(339, 65);
            this.cbSearchYourRef.Name = "cbSearchYourRef";
            this.cbSearchYourRef.Size = new System.Drawing.Size(132, 17);
            this.cbSearchYourRef.TabIndex = 2;
            this.cbSearchYourRef.Text = "Sök efter \"er referens\"";
            this.cbSearchYourRef.UseVisualStyleBackColor = true;
            // cbSearchCustomerOrderNo
            this.cbSearchCustomerOrderNo.AutoSize = true;
            this.cbSearchCustomerOrderNo.Location = new System.Drawing.Point(175, 65);
            this.cbSearchCustomerOrderNo.Name = "cbSearchCustomerOrderNo";
            this.cbSearchCustomerOrderNo.Size = new System.Drawing.Size(158, 17);
            this.cbSearchCustomerOrderNo.TabIndex = 2;
            this.cbSearchCustomerOrderNo.Text = "Sök efter \"ert ordernummer\"";
            this.cbSearchCustomerOrderNo.UseVisualStyleBackColor = true;
            // cbSearchOrder
            this.cbSearchOrder.AutoSize = true;
            this.cbSearchOrder.Location = new System.Drawing.Point(6, 42);
            this.cbSearchOrder.Name = "cbSearchOrder";
            this.cbSearchOrder.Size = new System.Drawing.Size(133, 17);
            this.cbSearchOrder.TabIndex = 1;
            this.cbSearchOrder.Text = "Sök efter ordernummer";
            this.cbSearchOrder.UseVisualStyleBackColor = true;
            // cbSearchInvoice
            this.cbSearchInvoice.AutoSize = true;
            this.cbSearchInvoice.Location = new System.Drawing.Point(6, 19);
            this.cbSearchInvoice.Name = "cbSearchInvoice";
            this.cbSearchInvoice.Size = new System.Drawing.Size(142, 17);
            this.cbSearchInvoice.TabIndex = 0;
            this.cbSearchInvoice.Text = "Sök efter fakturanummer";
            this.cbSearchInvoice.UseVisualStyleBackColor = true;
            // groupBox1
            this.groupBox1.Controls.Add(this.textBox3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBox4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cbAllowCredits);
            this.groupBox1.Controls.Add(this.CreateInvoiceCB);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 158);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox1.Size = new System.Drawing.Size(617, 115);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Övrigt";
            // textBox3
            this.textBox3.Location = new System.Drawing.Point(150, 83);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(81, 20);
            this.textBox3.TabIndex = 15;
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(148, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(140, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Max ålder på faktura (dagar)";
            // textBox4
            this.textBox4.Location = new System.Drawing.Point(8, 83);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(81, 20);
            this.textBox4.TabIndex = 13;
            // label5
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 67);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(131, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Max ålder på order (dagar)";
            // dataGridView2
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CurrencyCode,
            this.PaymentCode,
            this.PaymentCodeTax,
            this.AdjustmentCodeFee});
            this.dataGridView2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridView2.Location = new System.Drawing.Point(0, 658);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.Size = new System.Drawing.Size(617, 141);
            this.dataGridView2.TabIndex = 9;
            // CurrencyCode
            this.CurrencyCode.DataPropertyName = "CurrencyCode";
            this.CurrencyCode.HeaderText = "Valutalandskod";
            this.CurrencyCode.Name = "CurrencyCode";
            // PaymentCode
            this.PaymentCode.DataPropertyName = "PaymentCode";
            this.PaymentCode.HeaderText = "Kundinbetalnings- kod";
            this.PaymentCode.Name = "PaymentCode";
            // PaymentCodeTax
            this.PaymentCodeTax.DataPropertyName = "PaymentCodeTax";
            this.PaymentCodeTax.HeaderText = "Kundinbetalnings- kod moms";
            this.PaymentCodeTax.Name = "PaymentCodeTax";
            // AdjustmentCodeFee
            this.AdjustmentCodeFee.DataPropertyName = "AdjustmentCodeFee";
            this.AdjustmentCodeFee.HeaderText = "Bortskrivningskod Avgift";
            this.AdjustmentCodeFee.Name = "AdjustmentCodeFee";
            // label6
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Location = new System.Drawing.Point(0, 635);
            this.label6.Name = "label6";
            this.label6.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.label6.Size = new System.Drawing.Size(278, 23);
            this.label6.TabIndex = 10;
            this.label6.Text = "Anpassade inställningar per valutalandskod och betalsätt:";
            // MiscSettingsControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.dataGridView2);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.OtherGroupbox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.DoubleBuffered = true;
            this.Name = "MiscSettingsControl";
            this.Size = new System.Drawing.Size(617, 733);
            this.Load += new System.EventHandler(this.MiscSettingsControl_Load);
            this.OtherGroupbox.ResumeLayout(false);
            this.OtherGroupbox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
