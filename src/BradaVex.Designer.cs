using BradaVex.Properties;

namespace BradaVex
{
   partial class BradaVex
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BradaVex));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.lblProcessing = new System.Windows.Forms.Label();
      this.lblDDPArchitechture = new System.Windows.Forms.Label();
      this.lblDDP = new System.Windows.Forms.Label();
      this.lblDtxVersionNumber = new System.Windows.Forms.Label();
      this.lblDtxVersion = new System.Windows.Forms.Label();
      this.lblServiceArchitecture = new System.Windows.Forms.Label();
      this.lblCommonPath = new System.Windows.Forms.Label();
      this.lblServicesPath = new System.Windows.Forms.Label();
      this.lblOSArchitecture = new System.Windows.Forms.Label();
      this.lblService = new System.Windows.Forms.Label();
      this.lblOS = new System.Windows.Forms.Label();
      this.lblServices = new System.Windows.Forms.Label();
      this.lblCommon = new System.Windows.Forms.Label();
      this.btnGo = new System.Windows.Forms.Button();
      this.lblVELLABEXVersion = new System.Windows.Forms.Label();
      this.pbRefresh = new System.Windows.Forms.PictureBox();
      this.btnFixDDP64 = new System.Windows.Forms.Button();
      this.btnFixConfig = new System.Windows.Forms.Button();
      this.pbLoading = new System.Windows.Forms.PictureBox();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbRefresh)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).BeginInit();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.lblProcessing);
      this.groupBox1.Controls.Add(this.lblDDPArchitechture);
      this.groupBox1.Controls.Add(this.lblDDP);
      this.groupBox1.Controls.Add(this.lblDtxVersionNumber);
      this.groupBox1.Controls.Add(this.lblDtxVersion);
      this.groupBox1.Controls.Add(this.lblServiceArchitecture);
      this.groupBox1.Controls.Add(this.lblCommonPath);
      this.groupBox1.Controls.Add(this.lblServicesPath);
      this.groupBox1.Controls.Add(this.lblOSArchitecture);
      this.groupBox1.Controls.Add(this.lblService);
      this.groupBox1.Controls.Add(this.lblOS);
      this.groupBox1.Controls.Add(this.lblServices);
      this.groupBox1.Controls.Add(this.lblCommon);
      this.groupBox1.Location = new System.Drawing.Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(390, 116);
      this.groupBox1.TabIndex = 3;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Paths";
      // 
      // lblProcessing
      // 
      this.lblProcessing.BackColor = System.Drawing.Color.Orange;
      this.lblProcessing.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lblProcessing.Location = new System.Drawing.Point(41, 37);
      this.lblProcessing.Name = "lblProcessing";
      this.lblProcessing.Size = new System.Drawing.Size(293, 47);
      this.lblProcessing.TabIndex = 12;
      this.lblProcessing.Text = "Processing Please Wait...";
      this.lblProcessing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lblDDPArchitechture
      // 
      this.lblDDPArchitechture.AutoSize = true;
      this.lblDDPArchitechture.Location = new System.Drawing.Point(166, 84);
      this.lblDDPArchitechture.Name = "lblDDPArchitechture";
      this.lblDDPArchitechture.Size = new System.Drawing.Size(36, 13);
      this.lblDDPArchitechture.TabIndex = 11;
      this.lblDDPArchitechture.Text = "32/64";
      // 
      // lblDDP
      // 
      this.lblDDP.AutoSize = true;
      this.lblDDP.Location = new System.Drawing.Point(7, 84);
      this.lblDDP.Name = "lblDDP";
      this.lblDDP.Size = new System.Drawing.Size(129, 13);
      this.lblDDP.TabIndex = 10;
      this.lblDDP.Text = "Dentrix DDP Architecture:";
      // 
      // lblDtxVersionNumber
      // 
      this.lblDtxVersionNumber.AutoSize = true;
      this.lblDtxVersionNumber.Location = new System.Drawing.Point(166, 100);
      this.lblDtxVersionNumber.Name = "lblDtxVersionNumber";
      this.lblDtxVersionNumber.Size = new System.Drawing.Size(40, 13);
      this.lblDtxVersionNumber.TabIndex = 9;
      this.lblDtxVersionNumber.Text = "0.0.0.0";
      // 
      // lblDtxVersion
      // 
      this.lblDtxVersion.AutoSize = true;
      this.lblDtxVersion.Location = new System.Drawing.Point(7, 100);
      this.lblDtxVersion.Name = "lblDtxVersion";
      this.lblDtxVersion.Size = new System.Drawing.Size(81, 13);
      this.lblDtxVersion.TabIndex = 8;
      this.lblDtxVersion.Text = "Dentrix Version:";
      // 
      // lblServiceArchitecture
      // 
      this.lblServiceArchitecture.AutoSize = true;
      this.lblServiceArchitecture.Location = new System.Drawing.Point(166, 68);
      this.lblServiceArchitecture.Name = "lblServiceArchitecture";
      this.lblServiceArchitecture.Size = new System.Drawing.Size(36, 13);
      this.lblServiceArchitecture.TabIndex = 7;
      this.lblServiceArchitecture.Text = "32/64";
      // 
      // lblCommonPath
      // 
      this.lblCommonPath.AutoSize = true;
      this.lblCommonPath.Location = new System.Drawing.Point(166, 20);
      this.lblCommonPath.Name = "lblCommonPath";
      this.lblCommonPath.Size = new System.Drawing.Size(44, 13);
      this.lblCommonPath.TabIndex = 6;
      this.lblCommonPath.Text = "{PATH}";
      // 
      // lblServicesPath
      // 
      this.lblServicesPath.AutoSize = true;
      this.lblServicesPath.Location = new System.Drawing.Point(166, 36);
      this.lblServicesPath.Name = "lblServicesPath";
      this.lblServicesPath.Size = new System.Drawing.Size(44, 13);
      this.lblServicesPath.TabIndex = 5;
      this.lblServicesPath.Text = "{PATH}";
      // 
      // lblOSArchitecture
      // 
      this.lblOSArchitecture.AutoSize = true;
      this.lblOSArchitecture.Location = new System.Drawing.Point(166, 52);
      this.lblOSArchitecture.Name = "lblOSArchitecture";
      this.lblOSArchitecture.Size = new System.Drawing.Size(36, 13);
      this.lblOSArchitecture.TabIndex = 4;
      this.lblOSArchitecture.Text = "32/64";
      // 
      // lblService
      // 
      this.lblService.AutoSize = true;
      this.lblService.Location = new System.Drawing.Point(7, 68);
      this.lblService.Name = "lblService";
      this.lblService.Size = new System.Drawing.Size(147, 13);
      this.lblService.TabIndex = 3;
      this.lblService.Text = "Dentrix Services Architecture:";
      // 
      // lblOS
      // 
      this.lblOS.AutoSize = true;
      this.lblOS.Location = new System.Drawing.Point(7, 52);
      this.lblOS.Name = "lblOS";
      this.lblOS.Size = new System.Drawing.Size(153, 13);
      this.lblOS.TabIndex = 2;
      this.lblOS.Text = "Operating System Architecture:";
      // 
      // lblServices
      // 
      this.lblServices.AutoSize = true;
      this.lblServices.Location = new System.Drawing.Point(7, 36);
      this.lblServices.Name = "lblServices";
      this.lblServices.Size = new System.Drawing.Size(112, 13);
      this.lblServices.TabIndex = 1;
      this.lblServices.Text = "Dentrix Services Path:";
      // 
      // lblCommon
      // 
      this.lblCommon.AutoSize = true;
      this.lblCommon.Location = new System.Drawing.Point(7, 20);
      this.lblCommon.Name = "lblCommon";
      this.lblCommon.Size = new System.Drawing.Size(112, 13);
      this.lblCommon.TabIndex = 0;
      this.lblCommon.Text = "Dentrix Common Path:";
      // 
      // btnGo
      // 
      this.btnGo.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.btnGo.Location = new System.Drawing.Point(230, 138);
      this.btnGo.Name = "btnGo";
      this.btnGo.Size = new System.Drawing.Size(126, 23);
      this.btnGo.TabIndex = 2;
      this.btnGo.Text = "Replace Java Folders";
      this.btnGo.UseVisualStyleBackColor = true;
      this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
      // 
      // lblVELLABEXVersion
      // 
      this.lblVELLABEXVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblVELLABEXVersion.ForeColor = System.Drawing.SystemColors.ControlDark;
      this.lblVELLABEXVersion.Location = new System.Drawing.Point(302, 1);
      this.lblVELLABEXVersion.Name = "lblVELLABEXVersion";
      this.lblVELLABEXVersion.Size = new System.Drawing.Size(100, 16);
      this.lblVELLABEXVersion.TabIndex = 4;
      this.lblVELLABEXVersion.Text = "lblVELLABEXVersion";
      this.lblVELLABEXVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // pbRefresh
      // 
      this.pbRefresh.Image = global::BradaVex.Properties.Resources.refresh_mini;
      this.pbRefresh.Location = new System.Drawing.Point(372, 138);
      this.pbRefresh.Name = "pbRefresh";
      this.pbRefresh.Size = new System.Drawing.Size(23, 23);
      this.pbRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pbRefresh.TabIndex = 70;
      this.pbRefresh.TabStop = false;
      this.pbRefresh.Click += new System.EventHandler(this.pbRefresh_Click);
      // 
      // btnFixDDP64
      // 
      this.btnFixDDP64.Location = new System.Drawing.Point(50, 138);
      this.btnFixDDP64.Name = "btnFixDDP64";
      this.btnFixDDP64.Size = new System.Drawing.Size(75, 23);
      this.btnFixDDP64.TabIndex = 0;
      this.btnFixDDP64.Text = "Fix DDP 64";
      this.btnFixDDP64.UseVisualStyleBackColor = true;
      this.btnFixDDP64.Click += new System.EventHandler(this.btnFixDDP64_Click);
      // 
      // btnFixConfig
      // 
      this.btnFixConfig.Location = new System.Drawing.Point(131, 138);
      this.btnFixConfig.Name = "btnFixConfig";
      this.btnFixConfig.Size = new System.Drawing.Size(93, 23);
      this.btnFixConfig.TabIndex = 1;
      this.btnFixConfig.Text = "Fix Config Paths";
      this.btnFixConfig.UseVisualStyleBackColor = true;
      this.btnFixConfig.Click += new System.EventHandler(this.btnFixConfig_Click);
      // 
      // pbLoading
      // 
      this.pbLoading.Image = global::BradaVex.Properties.Resources.loading15;
      this.pbLoading.Location = new System.Drawing.Point(12, 131);
      this.pbLoading.Name = "pbLoading";
      this.pbLoading.Size = new System.Drawing.Size(354, 36);
      this.pbLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pbLoading.TabIndex = 71;
      this.pbLoading.TabStop = false;
      // 
      // BradaVex
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(407, 173);
      this.Controls.Add(this.btnFixConfig);
      this.Controls.Add(this.btnFixDDP64);
      this.Controls.Add(this.pbRefresh);
      this.Controls.Add(this.lblVELLABEXVersion);
      this.Controls.Add(this.btnGo);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.pbLoading);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(423, 211);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(423, 211);
      this.Name = "BradaVex";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "VELLABEX Feature Repair";
      this.Shown += new System.EventHandler(this.BradaVex_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbRefresh)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbLoading)).EndInit();
      this.ResumeLayout(false);

   }

      #endregion

      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.Label lblServiceArchitecture;
      private System.Windows.Forms.Label lblCommonPath;
      private System.Windows.Forms.Label lblServicesPath;
      private System.Windows.Forms.Label lblOSArchitecture;
      private System.Windows.Forms.Label lblService;
      private System.Windows.Forms.Label lblOS;
      private System.Windows.Forms.Label lblServices;
      private System.Windows.Forms.Label lblCommon;
      private System.Windows.Forms.Button btnGo;
      private System.Windows.Forms.Label lblDtxVersionNumber;
      private System.Windows.Forms.Label lblDtxVersion;
      private System.Windows.Forms.Label lblDDPArchitechture;
      private System.Windows.Forms.Label lblDDP;
      private System.Windows.Forms.Label lblVELLABEXVersion;
      private System.Windows.Forms.PictureBox pbRefresh;
      private System.Windows.Forms.Button btnFixDDP64;
      private System.Windows.Forms.Button btnFixConfig;
      private System.Windows.Forms.Label lblProcessing;
      private System.Windows.Forms.PictureBox pbLoading;
   }
}
