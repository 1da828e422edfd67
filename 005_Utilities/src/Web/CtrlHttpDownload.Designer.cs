namespace Utilities.Web;

partial class CtrlHttpDownload
{
    /// <summary>
    ///     die Komponenten des Controls
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    private void InitializeComponent()
    {
        this.labelGesamtfortschritt = new System.Windows.Forms.Label();
        this.labelDateifortschritt = new System.Windows.Forms.Label();
        this.progressBarTotal = new System.Windows.Forms.ProgressBar();
        this.progressBarFile = new System.Windows.Forms.ProgressBar();
        this.labelProgressTotal = new System.Windows.Forms.Label();
        this.labelProgressFile = new System.Windows.Forms.Label();
        this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
        this.tlpMain.SuspendLayout();
        this.SuspendLayout();
        // 
        // labelGesamtfortschritt
        // 
        this.labelGesamtfortschritt.AutoSize = true;
        this.labelGesamtfortschritt.Location = new System.Drawing.Point(3, 0);
        this.labelGesamtfortschritt.Name = "labelGesamtfortschritt";
        this.labelGesamtfortschritt.Size = new System.Drawing.Size(89, 13);
        this.labelGesamtfortschritt.TabIndex = 0;
        this.labelGesamtfortschritt.Text = "Gesamtfortschritt:";
        // 
        // labelDateifortschritt
        // 
        this.labelDateifortschritt.AutoSize = true;
        this.labelDateifortschritt.Location = new System.Drawing.Point(3, 42);
        this.labelDateifortschritt.Name = "labelDateifortschritt";
        this.labelDateifortschritt.Size = new System.Drawing.Size(78, 13);
        this.labelDateifortschritt.TabIndex = 1;
        this.labelDateifortschritt.Text = "Dateifortschritt:";
        // 
        // progressBarTotal
        // 
        this.tlpMain.SetColumnSpan(this.progressBarTotal, 2);
        this.progressBarTotal.Dock = System.Windows.Forms.DockStyle.Fill;
        this.progressBarTotal.Location = new System.Drawing.Point(3, 16);
        this.progressBarTotal.Name = "progressBarTotal";
        this.progressBarTotal.Size = new System.Drawing.Size(211, 23);
        this.progressBarTotal.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
        this.progressBarTotal.TabIndex = 2;
        // 
        // progressBarFile
        // 
        this.tlpMain.SetColumnSpan(this.progressBarFile, 2);
        this.progressBarFile.Dock = System.Windows.Forms.DockStyle.Fill;
        this.progressBarFile.Location = new System.Drawing.Point(3, 58);
        this.progressBarFile.Name = "progressBarFile";
        this.progressBarFile.Size = new System.Drawing.Size(211, 23);
        this.progressBarFile.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
        this.progressBarFile.TabIndex = 3;
        // 
        // labelProgressTotal
        // 
        this.labelProgressTotal.AutoSize = true;
        this.labelProgressTotal.Location = new System.Drawing.Point(98, 0);
        this.labelProgressTotal.Name = "labelProgressTotal";
        this.labelProgressTotal.Size = new System.Drawing.Size(58, 13);
        this.labelProgressTotal.TabIndex = 4;
        this.labelProgressTotal.Text = "Datei 0 / 0";
        // 
        // labelProgressFile
        // 
        this.labelProgressFile.AutoSize = true;
        this.labelProgressFile.Location = new System.Drawing.Point(98, 42);
        this.labelProgressFile.Name = "labelProgressFile";
        this.labelProgressFile.Size = new System.Drawing.Size(72, 13);
        this.labelProgressFile.TabIndex = 5;
        this.labelProgressFile.Text = "0 % von ____";
        // 
        // tlpMain
        // 
        this.tlpMain.AutoSize = true;
        this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tlpMain.ColumnCount = 2;
        this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tlpMain.Controls.Add(this.labelGesamtfortschritt, 0, 0);
        this.tlpMain.Controls.Add(this.progressBarFile, 0, 3);
        this.tlpMain.Controls.Add(this.labelProgressFile, 1, 2);
        this.tlpMain.Controls.Add(this.progressBarTotal, 0, 1);
        this.tlpMain.Controls.Add(this.labelProgressTotal, 1, 0);
        this.tlpMain.Controls.Add(this.labelDateifortschritt, 0, 2);
        this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tlpMain.Location = new System.Drawing.Point(0, 0);
        this.tlpMain.Name = "tlpMain";
        this.tlpMain.RowCount = 5;
        this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tlpMain.Size = new System.Drawing.Size(217, 84);
        this.tlpMain.TabIndex = 6;
        // 
        // CtrlHttpDownload
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tlpMain);
        this.Name = "CtrlHttpDownload";
        this.Size = new System.Drawing.Size(217, 84);
        this.tlpMain.ResumeLayout(false);
        this.tlpMain.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label labelProgressTotal;
    private System.Windows.Forms.Label labelProgressFile;
    private System.Windows.Forms.ProgressBar progressBarFile;
    private System.Windows.Forms.ProgressBar progressBarTotal;
    private System.Windows.Forms.Label labelDateifortschritt;
    private System.Windows.Forms.Label labelGesamtfortschritt;
    private System.Windows.Forms.TableLayoutPanel tlpMain;
}
