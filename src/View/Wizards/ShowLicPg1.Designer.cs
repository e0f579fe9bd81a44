namespace DE.Velmerix.UniConf.Gui.View.Wizards
{
    partial class ShowLicPg1
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (device != null)
                    device.Dispose();
                device = null;
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowLicPg1));
            this.cbSelectPort = new System.Windows.Forms.ComboBox();
            this.tbDeviceIdent = new System.Windows.Forms.TextBox();
            this.btRefresh = new System.Windows.Forms.Button();
            this.group1 = new System.Windows.Forms.GroupBox();
            this.cbXcpEth = new System.Windows.Forms.CheckBox();
            this.cbBlockR = new System.Windows.Forms.CheckBox();
            this.cbXCP = new System.Windows.Forms.CheckBox();
            this.cbOBD2 = new System.Windows.Forms.CheckBox();
            this.cbAutosar = new System.Windows.Forms.CheckBox();
            this.cbJ1939 = new System.Windows.Forms.CheckBox();
            this.cbSeedKey = new System.Windows.Forms.CheckBox();
            this.cbCCP = new System.Windows.Forms.CheckBox();
            this.group2 = new System.Windows.Forms.GroupBox();
            this.cbDataUpload = new System.Windows.Forms.CheckBox();
            this.lbTripTbl = new System.Windows.Forms.Label();
            this.tbTripTbl = new Velmerix.UniConf.GuiBase.Controls.TextBoxInt(this.components);
            this.lbHistogr = new System.Windows.Forms.Label();
            this.lbMsgGrps = new System.Windows.Forms.Label();
            this.cbSensorStim = new System.Windows.Forms.CheckBox();
            this.cbCanSend = new System.Windows.Forms.CheckBox();
            this.cbVirtualSig = new System.Windows.Forms.CheckBox();
            this.tbHistoGr = new Velmerix.UniConf.GuiBase.Controls.TextBoxInt(this.components);
            this.lbChnlGrps = new System.Windows.Forms.Label();
            this.tbMsgGrps = new Velmerix.UniConf.GuiBase.Controls.TextBoxInt(this.components);
            this.tbChnlGrps = new Velmerix.UniConf.GuiBase.Controls.TextBoxInt(this.components);
            this.group3 = new System.Windows.Forms.GroupBox();
            this.cbMedap = new System.Windows.Forms.CheckBox();
            this.cbNML = new System.Windows.Forms.CheckBox();
            this.cbETH1 = new System.Windows.Forms.CheckBox();
            this.cbFD = new System.Windows.Forms.CheckBox();
            this.cbWOC = new System.Windows.Forms.CheckBox();
            this.cbCAN12 = new System.Windows.Forms.CheckBox();
            this.cbCAN11 = new System.Windows.Forms.CheckBox();
            this.cbBluetooth = new System.Windows.Forms.CheckBox();
            this.cbCAN10 = new System.Windows.Forms.CheckBox();
            this.cbEthernet = new System.Windows.Forms.CheckBox();
            this.cbWiFi = new System.Windows.Forms.CheckBox();
            this.cbCAN9 = new System.Windows.Forms.CheckBox();
            this.cbInternalGPS = new System.Windows.Forms.CheckBox();
            this.tbDigO = new Velmerix.UniConf.GuiBase.Controls.TextBoxInt(this.components);
            this.tbDigI = new Velmerix.UniConf.GuiBase.Controls.TextBoxInt(this.components);
            this.lbDigO = new System.Windows.Forms.Label();
            this.lbDigI = new System.Windows.Forms.Label();
            this.lbCAN = new System.Windows.Forms.Label();
            this.cbCAN8 = new System.Windows.Forms.CheckBox();
            this.cbCAN7 = new System.Windows.Forms.CheckBox();
            this.cbCAN6 = new System.Windows.Forms.CheckBox();
            this.cbCAN5 = new System.Windows.Forms.CheckBox();
            this.cbCAN4 = new System.Windows.Forms.CheckBox();
            this.cbCAN3 = new System.Windows.Forms.CheckBox();
            this.cbCAN2 = new System.Windows.Forms.CheckBox();
            this.cbCAN1 = new System.Windows.Forms.CheckBox();
            this.NoInterfaceText = new Velmerix.UniConf.GuiBase.Controls.TextRes(this.components);
            this.NoLoggerText = new Velmerix.UniConf.GuiBase.Controls.TextRes(this.components);
            this.Contents.SuspendLayout();
            this.group1.SuspendLayout();
            this.group2.SuspendLayout();
            this.group3.SuspendLayout();
            this.SuspendLayout();
            // 
            // Contents
            // 
            this.Contents.Controls.Add(this.group3);
            this.Contents.Controls.Add(this.group2);
            this.Contents.Controls.Add(this.group1);
            this.Contents.Controls.Add(this.btRefresh);
            this.Contents.Controls.Add(this.tbDeviceIdent);
            this.Contents.Controls.Add(this.cbSelectPort);
            resources.ApplyResources(this.Contents, "Contents");
            // 
            // cbSelectPort
            // 
            this.cbSelectPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSelectPort.FormattingEnabled = true;
            resources.ApplyResources(this.cbSelectPort, "cbSelectPort");
            this.cbSelectPort.Name = "cbSelectPort";
            // 
            // tbDeviceIdent
            // 
            this.tbDeviceIdent.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbDeviceIdent, "tbDeviceIdent");
            this.tbDeviceIdent.Name = "tbDeviceIdent";
            this.tbDeviceIdent.ReadOnly = true;
            this.tbDeviceIdent.TabStop = false;
            // 
            // btRefresh
            // 
            resources.ApplyResources(this.btRefresh, "btRefresh");
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
            // 
            // group1
            // 
            this.group1.Controls.Add(this.cbXcpEth);
            this.group1.Controls.Add(this.cbBlockR);
            this.group1.Controls.Add(this.cbXCP);
            this.group1.Controls.Add(this.cbOBD2);
            this.group1.Controls.Add(this.cbAutosar);
            this.group1.Controls.Add(this.cbJ1939);
            this.group1.Controls.Add(this.cbSeedKey);
            this.group1.Controls.Add(this.cbCCP);
            resources.ApplyResources(this.group1, "group1");
            this.group1.Name = "group1";
            this.group1.TabStop = false;
            // 
            // cbXcpEth
            // 
            this.cbXcpEth.AutoCheck = false;
            resources.ApplyResources(this.cbXcpEth, "cbXcpEth");
            this.cbXcpEth.Name = "cbXcpEth";
            this.cbXcpEth.UseVisualStyleBackColor = true;
            // 
            // cbBlockR
            // 
            this.cbBlockR.AutoCheck = false;
            resources.ApplyResources(this.cbBlockR, "cbBlockR");
            this.cbBlockR.Name = "cbBlockR";
            this.cbBlockR.UseVisualStyleBackColor = true;
            // 
            // cbXCP
            // 
            this.cbXCP.AutoCheck = false;
            resources.ApplyResources(this.cbXCP, "cbXCP");
            this.cbXCP.Name = "cbXCP";
            this.cbXCP.UseVisualStyleBackColor = true;
            // 
            // cbOBD2
            // 
            this.cbOBD2.AutoCheck = false;
            resources.ApplyResources(this.cbOBD2, "cbOBD2");
            this.cbOBD2.Name = "cbOBD2";
            this.cbOBD2.UseVisualStyleBackColor = true;
            // 
            // cbAutosar
            // 
            this.cbAutosar.AutoCheck = false;
            resources.ApplyResources(this.cbAutosar, "cbAutosar");
            this.cbAutosar.Name = "cbAutosar";
            this.cbAutosar.UseVisualStyleBackColor = true;
            // 
            // cbJ1939
            // 
            this.cbJ1939.AutoCheck = false;
            resources.ApplyResources(this.cbJ1939, "cbJ1939");
            this.cbJ1939.Name = "cbJ1939";
            this.cbJ1939.UseVisualStyleBackColor = true;
            // 
            // cbSeedKey
            // 
            this.cbSeedKey.AutoCheck = false;
            resources.ApplyResources(this.cbSeedKey, "cbSeedKey");
            this.cbSeedKey.Name = "cbSeedKey";
            this.cbSeedKey.UseVisualStyleBackColor = true;
            // 
            // cbCCP
            // 
            this.cbCCP.AutoCheck = false;
            resources.ApplyResources(this.cbCCP, "cbCCP");
            this.cbCCP.Name = "cbCCP";
            this.cbCCP.UseVisualStyleBackColor = true;
            // 
            // group2
            // 
            this.group2.Controls.Add(this.cbDataUpload);
            this.group2.Controls.Add(this.lbTripTbl);
            this.group2.Controls.Add(this.tbTripTbl);
            this.group2.Controls.Add(this.lbHistogr);
            this.group2.Controls.Add(this.lbMsgGrps);
            this.group2.Controls.Add(this.cbSensorStim);
            this.group2.Controls.Add(this.cbCanSend);
            this.group2.Controls.Add(this.cbVirtualSig);
            this.group2.Controls.Add(this.tbHistoGr);
            this.group2.Controls.Add(this.lbChnlGrps);
            this.group2.Controls.Add(this.tbMsgGrps);
            this.group2.Controls.Add(this.tbChnlGrps);
            resources.ApplyResources(this.group2, "group2");
            this.group2.Name = "group2";
            this.group2.TabStop = false;
            // 
            // cbDataUpload
            // 
            this.cbDataUpload.AutoCheck = false;
            resources.ApplyResources(this.cbDataUpload, "cbDataUpload");
            this.cbDataUpload.Name = "cbDataUpload";
            this.cbDataUpload.UseVisualStyleBackColor = true;
            // 
            // lbTripTbl
            // 
            resources.ApplyResources(this.lbTripTbl, "lbTripTbl");
            this.lbTripTbl.Name = "lbTripTbl";
            // 
            // tbTripTbl
            // 
            this.tbTripTbl.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbTripTbl, "tbTripTbl");
            this.tbTripTbl.Name = "tbTripTbl";
            this.tbTripTbl.ReadOnly = true;
            // 
            // lbHistogr
            // 
            resources.ApplyResources(this.lbHistogr, "lbHistogr");
            this.lbHistogr.Name = "lbHistogr";
            // 
            // lbMsgGrps
            // 
            resources.ApplyResources(this.lbMsgGrps, "lbMsgGrps");
            this.lbMsgGrps.Name = "lbMsgGrps";
            // 
            // cbSensorStim
            // 
            this.cbSensorStim.AutoCheck = false;
            resources.ApplyResources(this.cbSensorStim, "cbSensorStim");
            this.cbSensorStim.Name = "cbSensorStim";
            this.cbSensorStim.UseVisualStyleBackColor = true;
            // 
            // cbCanSend
            // 
            this.cbCanSend.AutoCheck = false;
            resources.ApplyResources(this.cbCanSend, "cbCanSend");
            this.cbCanSend.Name = "cbCanSend";
            this.cbCanSend.UseVisualStyleBackColor = true;
            // 
            // cbVirtualSig
            // 
            this.cbVirtualSig.AutoCheck = false;
            resources.ApplyResources(this.cbVirtualSig, "cbVirtualSig");
            this.cbVirtualSig.Name = "cbVirtualSig";
            this.cbVirtualSig.UseVisualStyleBackColor = true;
            // 
            // tbHistoGr
            // 
            this.tbHistoGr.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbHistoGr, "tbHistoGr");
            this.tbHistoGr.Name = "tbHistoGr";
            this.tbHistoGr.ReadOnly = true;
            // 
            // lbChnlGrps
            // 
            resources.ApplyResources(this.lbChnlGrps, "lbChnlGrps");
            this.lbChnlGrps.Name = "lbChnlGrps";
            // 
            // tbMsgGrps
            // 
            this.tbMsgGrps.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbMsgGrps, "tbMsgGrps");
            this.tbMsgGrps.Name = "tbMsgGrps";
            this.tbMsgGrps.ReadOnly = true;
            // 
            // tbChnlGrps
            // 
            this.tbChnlGrps.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbChnlGrps, "tbChnlGrps");
            this.tbChnlGrps.Name = "tbChnlGrps";
            this.tbChnlGrps.ReadOnly = true;
            // 
            // group3
            // 
            this.group3.Controls.Add(this.cbMedap);
            this.group3.Controls.Add(this.cbNML);
            this.group3.Controls.Add(this.cbETH1);
            this.group3.Controls.Add(this.cbFD);
            this.group3.Controls.Add(this.cbWOC);
            this.group3.Controls.Add(this.cbCAN12);
            this.group3.Controls.Add(this.cbCAN11);
            this.group3.Controls.Add(this.cbBluetooth);
            this.group3.Controls.Add(this.cbCAN10);
            this.group3.Controls.Add(this.cbEthernet);
            this.group3.Controls.Add(this.cbWiFi);
            this.group3.Controls.Add(this.cbCAN9);
            this.group3.Controls.Add(this.cbInternalGPS);
            this.group3.Controls.Add(this.tbDigO);
            this.group3.Controls.Add(this.tbDigI);
            this.group3.Controls.Add(this.lbDigO);
            this.group3.Controls.Add(this.lbDigI);
            this.group3.Controls.Add(this.lbCAN);
            this.group3.Controls.Add(this.cbCAN8);
            this.group3.Controls.Add(this.cbCAN7);
            this.group3.Controls.Add(this.cbCAN6);
            this.group3.Controls.Add(this.cbCAN5);
            this.group3.Controls.Add(this.cbCAN4);
            this.group3.Controls.Add(this.cbCAN3);
            this.group3.Controls.Add(this.cbCAN2);
            this.group3.Controls.Add(this.cbCAN1);
            resources.ApplyResources(this.group3, "group3");
            this.group3.Name = "group3";
            this.group3.TabStop = false;
            // 
            // cbMedap
            // 
            this.cbMedap.AutoCheck = false;
            resources.ApplyResources(this.cbMedap, "cbMedap");
            this.cbMedap.Name = "cbMedap";
            this.cbMedap.UseVisualStyleBackColor = true;
            // 
            // cbNML
            // 
            this.cbNML.AutoCheck = false;
            resources.ApplyResources(this.cbNML, "cbNML");
            this.cbNML.Name = "cbNML";
            this.cbNML.UseVisualStyleBackColor = true;
            // 
            // cbETH1
            // 
            this.cbETH1.AutoCheck = false;
            resources.ApplyResources(this.cbETH1, "cbETH1");
            this.cbETH1.Name = "cbETH1";
            this.cbETH1.UseVisualStyleBackColor = true;
            // 
            // cbFD
            // 
            this.cbFD.AutoCheck = false;
            resources.ApplyResources(this.cbFD, "cbFD");
            this.cbFD.Name = "cbFD";
            this.cbFD.UseVisualStyleBackColor = true;
            // 
            // cbWOC
            // 
            this.cbWOC.AutoCheck = false;
            resources.ApplyResources(this.cbWOC, "cbWOC");
            this.cbWOC.Name = "cbWOC";
            this.cbWOC.UseVisualStyleBackColor = true;
            // 
            // cbCAN12
            // 
            this.cbCAN12.AutoCheck = false;
            resources.ApplyResources(this.cbCAN12, "cbCAN12");
            this.cbCAN12.Name = "cbCAN12";
            this.cbCAN12.UseVisualStyleBackColor = true;
            // 
            // cbCAN11
            // 
            this.cbCAN11.AutoCheck = false;
            resources.ApplyResources(this.cbCAN11, "cbCAN11");
            this.cbCAN11.Name = "cbCAN11";
            this.cbCAN11.UseVisualStyleBackColor = true;
            // 
            // cbBluetooth
            // 
            this.cbBluetooth.AutoCheck = false;
            resources.ApplyResources(this.cbBluetooth, "cbBluetooth");
            this.cbBluetooth.Name = "cbBluetooth";
            this.cbBluetooth.UseVisualStyleBackColor = true;
            // 
            // cbCAN10
            // 
            this.cbCAN10.AutoCheck = false;
            resources.ApplyResources(this.cbCAN10, "cbCAN10");
            this.cbCAN10.Name = "cbCAN10";
            this.cbCAN10.UseVisualStyleBackColor = true;
            // 
            // cbEthernet
            // 
            this.cbEthernet.AutoCheck = false;
            resources.ApplyResources(this.cbEthernet, "cbEthernet");
            this.cbEthernet.Name = "cbEthernet";
            this.cbEthernet.UseVisualStyleBackColor = true;
            // 
            // cbWiFi
            // 
            this.cbWiFi.AutoCheck = false;
            resources.ApplyResources(this.cbWiFi, "cbWiFi");
            this.cbWiFi.Name = "cbWiFi";
            this.cbWiFi.UseVisualStyleBackColor = true;
            // 
            // cbCAN9
            // 
            this.cbCAN9.AutoCheck = false;
            resources.ApplyResources(this.cbCAN9, "cbCAN9");
            this.cbCAN9.Name = "cbCAN9";
            this.cbCAN9.UseVisualStyleBackColor = true;
            // 
            // cbInternalGPS
            // 
            this.cbInternalGPS.AutoCheck = false;
            resources.ApplyResources(this.cbInternalGPS, "cbInternalGPS");
            this.cbInternalGPS.Name = "cbInternalGPS";
            this.cbInternalGPS.UseVisualStyleBackColor = true;
            // 
            // tbDigO
            // 
            this.tbDigO.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbDigO, "tbDigO");
            this.tbDigO.Name = "tbDigO";
            this.tbDigO.ReadOnly = true;
            // 
            // tbDigI
            // 
            this.tbDigI.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tbDigI, "tbDigI");
            this.tbDigI.Name = "tbDigI";
            this.tbDigI.ReadOnly = true;
            // 
            // lbDigO
            // 
            resources.ApplyResources(this.lbDigO, "lbDigO");
            this.lbDigO.Name = "lbDigO";
            // 
            // lbDigI
            // 
            resources.ApplyResources(this.lbDigI, "lbDigI");
            this.lbDigI.Name = "lbDigI";
            // 
            // lbCAN
            // 
            resources.ApplyResources(this.lbCAN, "lbCAN");
            this.lbCAN.Name = "lbCAN";
            // 
            // cbCAN8
            // 
            this.cbCAN8.AutoCheck = false;
            resources.ApplyResources(this.cbCAN8, "cbCAN8");
            this.cbCAN8.Name = "cbCAN8";
            this.cbCAN8.UseVisualStyleBackColor = true;
            // 
            // cbCAN7
            // 
            this.cbCAN7.AutoCheck = false;
            resources.ApplyResources(this.cbCAN7, "cbCAN7");
            this.cbCAN7.Name = "cbCAN7";
            this.cbCAN7.UseVisualStyleBackColor = true;
            // 
            // cbCAN6
            // 
            this.cbCAN6.AutoCheck = false;
            resources.ApplyResources(this.cbCAN6, "cbCAN6");
            this.cbCAN6.Name = "cbCAN6";
            this.cbCAN6.UseVisualStyleBackColor = true;
            // 
            // cbCAN5
            // 
            this.cbCAN5.AutoCheck = false;
            resources.ApplyResources(this.cbCAN5, "cbCAN5");
            this.cbCAN5.Name = "cbCAN5";
            this.cbCAN5.UseVisualStyleBackColor = true;
            // 
            // cbCAN4
            // 
            this.cbCAN4.AutoCheck = false;
            resources.ApplyResources(this.cbCAN4, "cbCAN4");
            this.cbCAN4.Name = "cbCAN4";
            this.cbCAN4.UseVisualStyleBackColor = true;
            // 
            // cbCAN3
            // 
            this.cbCAN3.AutoCheck = false;
            resources.ApplyResources(this.cbCAN3, "cbCAN3");
            this.cbCAN3.Name = "cbCAN3";
            this.cbCAN3.UseVisualStyleBackColor = true;
            // 
            // cbCAN2
            // 
            this.cbCAN2.AutoCheck = false;
            resources.ApplyResources(this.cbCAN2, "cbCAN2");
            this.cbCAN2.Name = "cbCAN2";
            this.cbCAN2.UseVisualStyleBackColor = true;
            // 
            // cbCAN1
            // 
            this.cbCAN1.AutoCheck = false;
            resources.ApplyResources(this.cbCAN1, "cbCAN1");
            this.cbCAN1.Name = "cbCAN1";
            this.cbCAN1.UseVisualStyleBackColor = true;
            // 
            // NoInterfaceText
            // 
            resources.ApplyResources(this.NoInterfaceText, "NoInterfaceText");
            // 
            // NoLoggerText
            // 
            resources.ApplyResources(this.NoLoggerText, "NoLoggerText");
            // 
            // ShowLicPg1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ShowLicPg1";
            this.NavigationSettings.CancelPageKey = "";
            this.NavigationSettings.CustomPageKey = "";
            this.NavigationSettings.HelpPageKey = "";
            this.NavigationSettings.NextPageKey = "";
            this.NavigationSettings.PreviousPageKey = "";
            this.PageSettings.BackButtonSettings.Enabled = false;
            this.PageSettings.BackButtonSettings.Text = Velmerix.UniConf.GuiBase.Wizard.Controls.eWizardButton.None;
            this.PageSettings.BackButtonSettings.Visible = false;
            this.PageSettings.CancelButtonSettings.Enabled = false;
            this.PageSettings.CancelButtonSettings.Text = Velmerix.UniConf.GuiBase.Wizard.Controls.eWizardButton.OK;
            this.PageSettings.CancelButtonSettings.Visible = false;
            this.PageSettings.CustomButtonSettings.Enabled = false;
            this.PageSettings.CustomButtonSettings.Text = Velmerix.UniConf.GuiBase.Wizard.Controls.eWizardButton.Yes;
            this.PageSettings.CustomButtonSettings.Visible = false;
            this.PageSettings.HelpButtonSettings.Enabled = false;
            this.PageSettings.HelpButtonSettings.Text = Velmerix.UniConf.GuiBase.Wizard.Controls.eWizardButton.Refresh;
            this.PageSettings.HelpButtonSettings.Visible = false;
            this.PageSettings.NextButtonSettings.Text = Velmerix.UniConf.GuiBase.Wizard.Controls.eWizardButton.Next;
            this.Contents.ResumeLayout(false);
            this.Contents.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.group3.ResumeLayout(false);
            this.group3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox cbSelectPort;
        private System.Windows.Forms.TextBox tbDeviceIdent;
        private System.Windows.Forms.Button btRefresh;
        private System.Windows.Forms.GroupBox group3;
        private System.Windows.Forms.GroupBox group2;
        private System.Windows.Forms.GroupBox group1;
        private System.Windows.Forms.Label lbCAN;
        private System.Windows.Forms.CheckBox cbCAN8;
        private System.Windows.Forms.CheckBox cbCAN7;
        private System.Windows.Forms.CheckBox cbCAN6;
        private System.Windows.Forms.CheckBox cbCAN5;
        private System.Windows.Forms.CheckBox cbCAN4;
        private System.Windows.Forms.CheckBox cbCAN3;
        private System.Windows.Forms.CheckBox cbCAN2;
        private System.Windows.Forms.CheckBox cbCAN1;
        private Velmerix.UniConf.GuiBase.Controls.TextBoxInt tbDigO;
        private Velmerix.UniConf.GuiBase.Controls.TextBoxInt tbDigI;
        private System.Windows.Forms.Label lbDigO;
        private System.Windows.Forms.Label lbDigI;
        private System.Windows.Forms.CheckBox cbInternalGPS;
        private System.Windows.Forms.CheckBox cbXCP;
        private System.Windows.Forms.CheckBox cbOBD2;
        private System.Windows.Forms.CheckBox cbAutosar;
        private System.Windows.Forms.CheckBox cbJ1939;
        private System.Windows.Forms.CheckBox cbCCP;
        private System.Windows.Forms.Label lbChnlGrps;
        private Velmerix.UniConf.GuiBase.Controls.TextBoxInt tbChnlGrps;
        private System.Windows.Forms.Label lbMsgGrps;
        private Velmerix.UniConf.GuiBase.Controls.TextBoxInt tbMsgGrps;
        private System.Windows.Forms.Label lbHistogr;
        private Velmerix.UniConf.GuiBase.Controls.TextBoxInt tbHistoGr;
        private System.Windows.Forms.Label lbTripTbl;
        private Velmerix.UniConf.GuiBase.Controls.TextBoxInt tbTripTbl;
        private System.Windows.Forms.CheckBox cbVirtualSig;
        private System.Windows.Forms.CheckBox cbCanSend;
        private System.Windows.Forms.CheckBox cbSeedKey;
        private System.Windows.Forms.CheckBox cbSensorStim;
        private System.Windows.Forms.CheckBox cbXcpEth;
        private GuiBase.Controls.TextRes NoInterfaceText;
        private System.Windows.Forms.CheckBox cbBlockR;
        private System.Windows.Forms.CheckBox cbBluetooth;
        private System.Windows.Forms.CheckBox cbWiFi;
        private System.Windows.Forms.CheckBox cbEthernet;
        private System.Windows.Forms.CheckBox cbCAN12;
        private System.Windows.Forms.CheckBox cbCAN11;
        private System.Windows.Forms.CheckBox cbCAN10;
        private System.Windows.Forms.CheckBox cbCAN9;
        private System.Windows.Forms.CheckBox cbWOC;
        private System.Windows.Forms.CheckBox cbDataUpload;
        private GuiBase.Controls.TextRes NoLoggerText;
        private System.Windows.Forms.CheckBox cbFD;
        private System.Windows.Forms.CheckBox cbETH1;
        private System.Windows.Forms.CheckBox cbNML;
        private System.Windows.Forms.CheckBox cbMedap;
    }
}
