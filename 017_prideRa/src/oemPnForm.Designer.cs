namespace prideRa
{
  partial class oemPnForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(oemPnForm));
      this.btnPlace = new System.Windows.Forms.Button();
      this.cmboxPartNumber = new System.Windows.Forms.ComboBox();
      this.btnClear = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnCatalogReader = new System.Windows.Forms.Button();
      this.txtBxVersion = new System.Windows.Forms.TextBox();
      this.chkbxAllowTooltips = new System.Windows.Forms.CheckBox();
      this.btnSetEnterprise = new System.Windows.Forms.Button();
      this.cmboxManufacture = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      // 
      // btnPlace
      // 
      resources.ApplyResources(this.btnPlace, "btnPlace");
      this.btnPlace.Name = "btnPlace";
      this.btnPlace.UseVisualStyleBackColor = true;
      this.btnPlace.Click += new System.EventHandler(this.btnPlace_Click);
      // 
      // cmboxPartNumber
      // 
      this.cmboxPartNumber.AllowDrop = true;
      resources.ApplyResources(this.cmboxPartNumber, "cmboxPartNumber");
      this.cmboxPartNumber.FormattingEnabled = true;
      this.cmboxPartNumber.Name = "cmboxPartNumber";
      // 
      // btnClear
      // 
      resources.ApplyResources(this.btnClear, "btnClear");
      this.btnClear.Name = "btnClear";
      this.btnClear.UseVisualStyleBackColor = true;
      this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnCatalogReader
      // 
      resources.ApplyResources(this.btnCatalogReader, "btnCatalogReader");
      this.btnCatalogReader.Name = "btnCatalogReader";
      this.btnCatalogReader.UseVisualStyleBackColor = true;
      this.btnCatalogReader.Click += new System.EventHandler(this.btnCatalogReader_Click);
      // 
      // txtBxVersion
      // 
      this.txtBxVersion.BackColor = System.Drawing.SystemColors.Control;
      this.txtBxVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
      resources.ApplyResources(this.txtBxVersion, "txtBxVersion");
      this.txtBxVersion.Name = "txtBxVersion";
      this.txtBxVersion.TabStop = false;
      // 
      // chkbxAllowTooltips
      // 
      resources.ApplyResources(this.chkbxAllowTooltips, "chkbxAllowTooltips");
      this.chkbxAllowTooltips.Name = "chkbxAllowTooltips";
      this.chkbxAllowTooltips.TabStop = false;
      this.chkbxAllowTooltips.UseVisualStyleBackColor = true;
      // 
      // btnSetEnterprise
      // 
      this.btnSetEnterprise.BackColor = System.Drawing.SystemColors.Menu;
      this.btnSetEnterprise.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
      this.btnSetEnterprise.FlatAppearance.BorderSize = 0;
      this.btnSetEnterprise.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Menu;
      this.btnSetEnterprise.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Menu;
      resources.ApplyResources(this.btnSetEnterprise, "btnSetEnterprise");
      this.btnSetEnterprise.Name = "btnSetEnterprise";
      this.btnSetEnterprise.TabStop = false;
      this.btnSetEnterprise.UseVisualStyleBackColor = false;
      this.btnSetEnterprise.Click += new System.EventHandler(this.btnSetEnterprise_Click);
      // 
      // cmboxManufacture
      // 
      this.cmboxManufacture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmboxManufacture.FormattingEnabled = true;
      resources.ApplyResources(this.cmboxManufacture, "cmboxManufacture");
      this.cmboxManufacture.Name = "cmboxManufacture";
      this.cmboxManufacture.SelectedIndexChanged += new System.EventHandler(this.cmboxManufacture_SelectedIndexChanged);
      // 
      // oemPnForm
      // 
      this.AcceptButton = this.btnPlace;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.cmboxManufacture);
      this.Controls.Add(this.chkbxAllowTooltips);
      this.Controls.Add(this.txtBxVersion);
      this.Controls.Add(this.btnCatalogReader);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnClear);
      this.Controls.Add(this.btnPlace);
      this.Controls.Add(this.cmboxPartNumber);
      this.Controls.Add(this.btnSetEnterprise);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "oemPnForm";
      this.ShowIcon = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Load += new System.EventHandler(this.oemPnForm_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Button btnPlace;
    private System.Windows.Forms.ComboBox cmboxPartNumber;
    private System.Windows.Forms.Button btnClear;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnCatalogReader;
    private System.Windows.Forms.TextBox txtBxVersion;
    private System.Windows.Forms.CheckBox chkbxAllowTooltips;
    private System.Windows.Forms.Button btnSetEnterprise;
    private System.Windows.Forms.ComboBox cmboxManufacture;
  }
}
