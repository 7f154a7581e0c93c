namespace Tibco.SharePointBW.BWConfiguration.Management
{
    partial class MainForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.lsViewNotificationEMSConfig = new System.Windows.Forms.ListView();
            this.chIndex = new System.Windows.Forms.ColumnHeader();
            this.chWebApplication = new System.Windows.Forms.ColumnHeader();
            this.chSiteCollections = new System.Windows.Forms.ColumnHeader();
            this.chEMSProviderURL = new System.Windows.Forms.ColumnHeader();
            this.chEMSUserName = new System.Windows.Forms.ColumnHeader();
            this.chEMSPassword = new System.Windows.Forms.ColumnHeader();
            this.chIsUsedJNDI = new System.Windows.Forms.ColumnHeader();
            this.chJNDIContextURL = new System.Windows.Forms.ColumnHeader();
            this.chJNDIContextFactory = new System.Windows.Forms.ColumnHeader();
            this.chJNDIConnetionTopicFactory = new System.Windows.Forms.ColumnHeader();
            this.chJNDIUserName = new System.Windows.Forms.ColumnHeader();
            this.chJNDIPassword = new System.Windows.Forms.ColumnHeader();
            this.chClientID = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnAddJMSConfig = new System.Windows.Forms.Button();
            this.btnModifyJMSConfig = new System.Windows.Forms.Button();
            this.btnDeleteJMSConfig = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.lsViewNotificationEMSConfig);
            this.panel1.Controls.Add(this.tableLayoutPanel4);
            this.panel1.Location = new System.Drawing.Point(0, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(913, 458);
            this.panel1.TabIndex = 1;
            // 
            // lsViewNotificationEMSConfig
            // 
            this.lsViewNotificationEMSConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsViewNotificationEMSConfig.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIndex,
            this.chWebApplication,
            this.chSiteCollections,
            this.chEMSProviderURL,
            this.chEMSUserName,
            this.chEMSPassword,
            this.chIsUsedJNDI,
            this.chJNDIContextURL,
            this.chJNDIContextFactory,
            this.chJNDIConnetionTopicFactory,
            this.chJNDIUserName,
            this.chJNDIPassword,
            this.chClientID});
            this.lsViewNotificationEMSConfig.FullRowSelect = true;
            this.lsViewNotificationEMSConfig.GridLines = true;
            this.lsViewNotificationEMSConfig.Location = new System.Drawing.Point(12, 98);
            this.lsViewNotificationEMSConfig.Name = "lsViewNotificationEMSConfig";
            this.lsViewNotificationEMSConfig.Size = new System.Drawing.Size(889, 347);
            this.lsViewNotificationEMSConfig.TabIndex = 10;
            this.lsViewNotificationEMSConfig.UseCompatibleStateImageBehavior = false;
            this.lsViewNotificationEMSConfig.View = System.Windows.Forms.View.Details;
            // 
            // chIndex
            // 
            this.chIndex.Text = "Index";
            this.chIndex.Width = 39;
            // 
            // chWebApplication
            // 
            this.chWebApplication.Text = "Web Application";
            this.chWebApplication.Width = 99;
            // 
            // chSiteCollections
            // 
            this.chSiteCollections.Text = "Site Collection Name";
            this.chSiteCollections.Width = 99;
            // 
            // chEMSProviderURL
            // 
            this.chEMSProviderURL.Text = "JMS Provider URL";
            this.chEMSProviderURL.Width = 108;
            // 
            // chEMSUserName
            // 
            this.chEMSUserName.Text = "JMS User Name";
            this.chEMSUserName.Width = 93;
            // 
            // chEMSPassword
            // 
            this.chEMSPassword.Text = "JMS Password";
            this.chEMSPassword.Width = 87;
            // 
            // chIsUsedJNDI
            // 
            this.chIsUsedJNDI.Text = "Used JNDI";
            this.chIsUsedJNDI.Width = 72;
            // 
            // chJNDIContextURL
            // 
            this.chJNDIContextURL.Text = "JNDI Context URL";
            this.chJNDIContextURL.Width = 110;
            // 
            // chJNDIContextFactory
            // 
            this.chJNDIContextFactory.Text = "JNDI Context Factory";
            this.chJNDIContextFactory.Width = 77;
            // 
            // chJNDIConnetionTopicFactory
            // 
            this.chJNDIConnetionTopicFactory.Text = "JNDI Connection Topic Factory";
            this.chJNDIConnetionTopicFactory.Width = 109;
            // 
            // chJNDIUserName
            // 
            this.chJNDIUserName.Text = "JNDI User Name";
            // 
            // chJNDIPassword
            // 
            this.chJNDIPassword.Text = "JNDI Password";
            // 
            // chClientID
            // 
            this.chClientID.Text = "JMS Client ID";
            this.chClientID.Width = 93;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Controls.Add(this.btnAddJMSConfig, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnModifyJMSConfig, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnDeleteJMSConfig, 2, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(157, 11);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(600, 35);
            this.tableLayoutPanel4.TabIndex = 11;
            // 
            // btnAddJMSConfig
            // 
            this.btnAddJMSConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddJMSConfig.Location = new System.Drawing.Point(3, 3);
            this.btnAddJMSConfig.Name = "btnAddJMSConfig";
            this.btnAddJMSConfig.Size = new System.Drawing.Size(166, 23);
            this.btnAddJMSConfig.TabIndex = 7;
            this.btnAddJMSConfig.Text = "Add JMS Configuration";
            this.btnAddJMSConfig.UseVisualStyleBackColor = true;
            this.btnAddJMSConfig.Click += new System.EventHandler(this.btnAddJMSConfig_Click);
            // 
            // btnModifyJMSConfig
            // 
            this.btnModifyJMSConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnModifyJMSConfig.Location = new System.Drawing.Point(203, 3);
            this.btnModifyJMSConfig.Name = "btnModifyJMSConfig";
            this.btnModifyJMSConfig.Size = new System.Drawing.Size(177, 23);
            this.btnModifyJMSConfig.TabIndex = 8;
            this.btnModifyJMSConfig.Text = "Modify JMS Configuration";
            this.btnModifyJMSConfig.UseVisualStyleBackColor = true;
            this.btnModifyJMSConfig.Click += new System.EventHandler(this.btnModifyJMSConfig_Click);
            // 
            // btnDeleteJMSConfig
            // 
            this.btnDeleteJMSConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteJMSConfig.Location = new System.Drawing.Point(403, 3);
            this.btnDeleteJMSConfig.Name = "btnDeleteJMSConfig";
            this.btnDeleteJMSConfig.Size = new System.Drawing.Size(166, 23);
            this.btnDeleteJMSConfig.TabIndex = 3;
            this.btnDeleteJMSConfig.Text = "Delete JMS Configuration";
            this.btnDeleteJMSConfig.UseVisualStyleBackColor = true;
            this.btnDeleteJMSConfig.Click += new System.EventHandler(this.btnDeleteJMSConfig_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(160, 52);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(166, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(913, 469);
            this.Controls.Add(this.panel1);
            this.Name = "MainForm";
            this.Text = "TIBCO ActiveMatrix BusinessWorks Plug-in for Microsoft Sharepoint - Notification" +
    " Configuration Management";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private ISharePointWebListManagement iSpWebListManagement;
        private Tibco.SharePointBW.WCF.Custom.EMS.IEMSServerConfigManagement emsServerConfigManagement;
        private System.Collections.Generic.List<WebApplicationsVO> lsWebApplicationsVO;
        private System.Windows.Forms.ListView lsViewNotificationEMSConfig;
        private System.Windows.Forms.ColumnHeader chIndex;
        private System.Windows.Forms.ColumnHeader chWebApplication;
        private System.Windows.Forms.ColumnHeader chSiteCollections;
        private System.Windows.Forms.ColumnHeader chEMSProviderURL;
        private System.Windows.Forms.ColumnHeader chEMSUserName;
        private System.Windows.Forms.ColumnHeader chEMSPassword;
        private System.Windows.Forms.ColumnHeader chIsUsedJNDI;
        private System.Windows.Forms.ColumnHeader chJNDIContextURL;
        private System.Windows.Forms.ColumnHeader chJNDIContextFactory;
        private System.Windows.Forms.ColumnHeader chJNDIConnetionTopicFactory;
        private System.Windows.Forms.ColumnHeader chJNDIUserName;
        private System.Windows.Forms.ColumnHeader chJNDIPassword;
        private System.Windows.Forms.ColumnHeader chClientID;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button btnModifyJMSConfig;
        private System.Windows.Forms.Button btnAddJMSConfig;
        private System.Windows.Forms.Button btnDeleteJMSConfig;
        private System.Windows.Forms.Button button1;


    }
}
