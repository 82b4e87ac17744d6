namespace COM1000AudioStreamer.Helpers
{
    partial class LocalIPAddress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView_addresses = new System.Windows.Forms.ListView();
            this.columnHeader_adapter = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_ipaddress = new System.Windows.Forms.ColumnHeader();
            this.button_select = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView_addresses
            // 
            this.listView_addresses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_adapter,
            this.columnHeader_ipaddress});
            this.listView_addresses.FullRowSelect = true;
            this.listView_addresses.HideSelection = false;
            this.listView_addresses.Location = new System.Drawing.Point(12, 12);
            this.listView_addresses.MultiSelect = false;
            this.listView_addresses.Name = "listView_addresses";
            this.listView_addresses.Size = new System.Drawing.Size(320, 150);
            this.listView_addresses.TabIndex = 0;
            this.listView_addresses.UseCompatibleStateImageBehavior = false;
            this.listView_addresses.View = System.Windows.Forms.View.Details;
            this.listView_addresses.DoubleClick += new System.EventHandler(this.listView_addresses_DoubleClick);
            // 
            // columnHeader_adapter
            // 
            this.columnHeader_adapter.Text = "Adapter";
            this.columnHeader_adapter.Width = 180;
            // 
            // columnHeader_ipaddress
            // 
            this.columnHeader_ipaddress.Text = "IP Address";
            this.columnHeader_ipaddress.Width = 120;
            // 
            // button_select
            // 
            this.button_select.Location = new System.Drawing.Point(257, 170);
            this.button_select.Name = "button_select";
            this.button_select.Size = new System.Drawing.Size(75, 23);
            this.button_select.TabIndex = 1;
            this.button_select.Text = "Select";
            this.button_select.UseVisualStyleBackColor = true;
            this.button_select.Click += new System.EventHandler(this.button_select_Click);
            // 
            // LocalIPAddress
            // 
            this.AcceptButton = this.button_select;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 205);
            this.Controls.Add(this.button_select);
            this.Controls.Add(this.listView_addresses);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocalIPAddress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Local IP Address";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listView_addresses;
        private System.Windows.Forms.ColumnHeader columnHeader_adapter;
        private System.Windows.Forms.ColumnHeader columnHeader_ipaddress;
        private System.Windows.Forms.Button button_select;
    }
}
