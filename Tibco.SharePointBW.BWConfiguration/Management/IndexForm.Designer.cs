using System;
using System.Windows.Forms;


namespace Tibco.SharePointBW.BWConfiguration.Management
{
	partial class IndexForm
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
			if (disposing && components != null) {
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
            this.tpRegisterEventHandler = new System.Windows.Forms.TabPage();
            this.lsViewListOperationNames = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRegisterEventType = new System.Windows.Forms.Button();
            this.btnUnRegisterEventType = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cmbSiteCollections4EventBinding = new System.Windows.Forms.ComboBox();
            this.cmbWebApplications4EventBinding = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbWebName4EventBinding = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbListName4EventBinding = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbEventType = new System.Windows.Forms.ComboBox();
            this.tpEMSConf = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnJMSConfModify = new System.Windows.Forms.Button();
            this.btnJMSConfAdd = new System.Windows.Forms.Button();
            this.btnJMSConfDelete = new System.Windows.Forms.Button();
            this.lsViewNotificationEMSConfig = new System.Windows.Forms.ListView();
            this.chIndex = new System.Windows.Forms.ColumnHeader();
            this.chWebApplication = new System.Windows.Forms.ColumnHeader();
            this.chSiteCollections = new System.Windows.Forms.ColumnHeader();
            this.chEMSProviderURL = new System.Windows.Forms.ColumnHeader();
            this.chEMSUserName = new System.Windows.Forms.ColumnHeader();
            this.chClientID = new System.Windows.Forms.ColumnHeader();
            this.chIsUsedJNDI = new System.Windows.Forms.ColumnHeader();
            this.chJNDIContextURL = new System.Windows.Forms.ColumnHeader();
            this.chJNDIContextFactory = new System.Windows.Forms.ColumnHeader();
            this.chJNDIConnetionTopicFactory = new System.Windows.Forms.ColumnHeader();
            this.chJNDIConnetionQueueFactory = new System.Windows.Forms.ColumnHeader();
            this.chJNDIUserName = new System.Windows.Forms.ColumnHeader();
            this.chIsUsedSSL = new System.Windows.Forms.ColumnHeader();
            this.chTrustedCertsPath = new System.Windows.Forms.ColumnHeader();
            this.chSSLIdentityFile = new System.Windows.Forms.ColumnHeader();
            this.chTargetHostName = new System.Windows.Forms.ColumnHeader();
            this.tabCntrl = new System.Windows.Forms.TabControl();
            this.tpJMSDestination = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSelectNoneJMSDes = new System.Windows.Forms.Button();
            this.btnSelectAllJMSDes = new System.Windows.Forms.Button();
            this.btnAddJMSDestination = new System.Windows.Forms.Button();
            this.btnUpdateJMSDes = new System.Windows.Forms.Button();
            this.btnDeleteJMSDes = new System.Windows.Forms.Button();
            this.lsViewListJMSDestination = new System.Windows.Forms.ListView();
            this.chIndexName = new System.Windows.Forms.ColumnHeader();
            this.chWebApplicationNM = new System.Windows.Forms.ColumnHeader();
            this.chRootURL = new System.Windows.Forms.ColumnHeader();
            this.chWebURL = new System.Windows.Forms.ColumnHeader();
            this.chListName = new System.Windows.Forms.ColumnHeader();
            this.chEMSURL = new System.Windows.Forms.ColumnHeader();
            this.chDesName = new System.Windows.Forms.ColumnHeader();
            this.chNotificationType = new System.Windows.Forms.ColumnHeader();
            this.chConnectionFactoryType = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbSiteCollections4JMSDes = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cmbWebnames4JMSDes = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbListName4JMSDes = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cmbWebApplications4JMSDes = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cmbJMSConnectionFactoryType = new System.Windows.Forms.ComboBox();
            this.cmbNotificationType4JMSDes = new System.Windows.Forms.ComboBox();
            this.Btn_PurgeAll = new System.Windows.Forms.Button();
            this.tpRegisterEventHandler.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tpEMSConf.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tabCntrl.SuspendLayout();
            this.tpJMSDestination.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpRegisterEventHandler
            // 
            this.tpRegisterEventHandler.Controls.Add(this.lsViewListOperationNames);
            this.tpRegisterEventHandler.Controls.Add(this.tableLayoutPanel2);
            this.tpRegisterEventHandler.Controls.Add(this.tableLayoutPanel1);
            this.tpRegisterEventHandler.Location = new System.Drawing.Point(4, 22);
            this.tpRegisterEventHandler.Name = "tpRegisterEventHandler";
            this.tpRegisterEventHandler.Size = new System.Drawing.Size(831, 447);
            this.tpRegisterEventHandler.TabIndex = 3;
            this.tpRegisterEventHandler.Text = "Event Handler Configuration";
            this.tpRegisterEventHandler.UseVisualStyleBackColor = true;
            // 
            // lsViewListOperationNames
            // 
            this.lsViewListOperationNames.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsViewListOperationNames.CheckBoxes = true;
            this.lsViewListOperationNames.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader9});
            this.lsViewListOperationNames.GridLines = true;
            this.lsViewListOperationNames.HideSelection = false;
            this.lsViewListOperationNames.Location = new System.Drawing.Point(5, 175);
            this.lsViewListOperationNames.Name = "lsViewListOperationNames";
            this.lsViewListOperationNames.Size = new System.Drawing.Size(823, 299);
            this.lsViewListOperationNames.TabIndex = 13;
            this.lsViewListOperationNames.UseCompatibleStateImageBehavior = false;
            this.lsViewListOperationNames.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Index";
            this.columnHeader1.Width = 45;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Web Application name";
            this.columnHeader2.Width = 126;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Site Collection Name";
            this.columnHeader3.Width = 192;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Web Name";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "List Name";
            this.columnHeader5.Width = 150;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Event Types";
            this.columnHeader9.Width = 231;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel2.Controls.Add(this.btnRegisterEventType, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnUnRegisterEventType, 3, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 137);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(825, 32);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // btnRegisterEventType
            // 
            this.btnRegisterEventType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRegisterEventType.Location = new System.Drawing.Point(249, 3);
            this.btnRegisterEventType.Name = "btnRegisterEventType";
            this.btnRegisterEventType.Size = new System.Drawing.Size(102, 23);
            this.btnRegisterEventType.TabIndex = 11;
            this.btnRegisterEventType.Text = "Register";
            this.btnRegisterEventType.UseVisualStyleBackColor = true;
            this.btnRegisterEventType.Click += new System.EventHandler(this.btnRegisterEventType_Click);
            // 
            // btnUnRegisterEventType
            // 
            this.btnUnRegisterEventType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUnRegisterEventType.Location = new System.Drawing.Point(414, 3);
            this.btnUnRegisterEventType.Name = "btnUnRegisterEventType";
            this.btnUnRegisterEventType.Size = new System.Drawing.Size(102, 23);
            this.btnUnRegisterEventType.TabIndex = 12;
            this.btnUnRegisterEventType.Text = "Unregister ";
            this.btnUnRegisterEventType.UseVisualStyleBackColor = true;
            this.btnUnRegisterEventType.Click += new System.EventHandler(this.btnUnRegisterEventType_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.Controls.Add(this.cmbSiteCollections4EventBinding, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbWebApplications4EventBinding, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbWebName4EventBinding, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbListName4EventBinding, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbEventType, 1, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 9);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(818, 120);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // cmbSiteCollections4EventBinding
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cmbSiteCollections4EventBinding, 3);
            this.cmbSiteCollections4EventBinding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSiteCollections4EventBinding.Enabled = false;
            this.cmbSiteCollections4EventBinding.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSiteCollections4EventBinding.Location = new System.Drawing.Point(207, 33);
            this.cmbSiteCollections4EventBinding.Name = "cmbSiteCollections4EventBinding";
            this.cmbSiteCollections4EventBinding.Size = new System.Drawing.Size(608, 21);
            this.cmbSiteCollections4EventBinding.Sorted = true;
            this.cmbSiteCollections4EventBinding.TabIndex = 4;
            this.cmbSiteCollections4EventBinding.SelectedIndexChanged += new System.EventHandler(this.cmbSiteCollections4EventBinding_SelectedIndexChanged);
            // 
            // cmbWebApplications4EventBinding
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cmbWebApplications4EventBinding, 3);
            this.cmbWebApplications4EventBinding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWebApplications4EventBinding.Enabled = false;
            this.cmbWebApplications4EventBinding.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbWebApplications4EventBinding.Location = new System.Drawing.Point(207, 3);
            this.cmbWebApplications4EventBinding.Name = "cmbWebApplications4EventBinding";
            this.cmbWebApplications4EventBinding.Size = new System.Drawing.Size(608, 21);
            this.cmbWebApplications4EventBinding.Sorted = true;
            this.cmbWebApplications4EventBinding.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Web Name:";
            // 
            // cmbWebName4EventBinding
            // 
            this.cmbWebName4EventBinding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWebName4EventBinding.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbWebName4EventBinding.Location = new System.Drawing.Point(207, 63);
            this.cmbWebName4EventBinding.MaxDropDownItems = 100;
            this.cmbWebName4EventBinding.Name = "cmbWebName4EventBinding";
            this.cmbWebName4EventBinding.Size = new System.Drawing.Size(198, 21);
            this.cmbWebName4EventBinding.Sorted = true;
            this.cmbWebName4EventBinding.TabIndex = 6;
            this.cmbWebName4EventBinding.SelectedValueChanged += new System.EventHandler(this.cmbWebName_SelectedValueChanged);
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(411, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "List Name:";
            // 
            // cmbListName4EventBinding
            // 
            this.cmbListName4EventBinding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbListName4EventBinding.DropDownWidth = 238;
            this.cmbListName4EventBinding.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbListName4EventBinding.Location = new System.Drawing.Point(574, 63);
            this.cmbListName4EventBinding.MaxDropDownItems = 100;
            this.cmbListName4EventBinding.Name = "cmbListName4EventBinding";
            this.cmbListName4EventBinding.Size = new System.Drawing.Size(241, 21);
            this.cmbListName4EventBinding.Sorted = true;
            this.cmbListName4EventBinding.TabIndex = 8;
            this.cmbListName4EventBinding.SelectedIndexChanged += new System.EventHandler(this.cmbListName4EventBinding_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(3, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(198, 13);
            this.label10.TabIndex = 1;
            this.label10.Text = "SharePoint Web Application:";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(159, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "SharePoint Site Collection:";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(3, 98);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Event Type:";
            // 
            // cmbEventType
            // 
            this.cmbEventType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEventType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbEventType.Location = new System.Drawing.Point(207, 93);
            this.cmbEventType.Name = "cmbEventType";
            this.cmbEventType.Size = new System.Drawing.Size(198, 21);
            this.cmbEventType.Sorted = true;
            this.cmbEventType.TabIndex = 10;
            this.cmbEventType.SelectedIndexChanged += new System.EventHandler(this.cmbEventType_SelectedIndexChanged);
            // 
            // tpEMSConf
            // 
            this.tpEMSConf.Controls.Add(this.tableLayoutPanel4);
            this.tpEMSConf.Controls.Add(this.lsViewNotificationEMSConfig);
            this.tpEMSConf.Location = new System.Drawing.Point(4, 22);
            this.tpEMSConf.Name = "tpEMSConf";
            this.tpEMSConf.Padding = new System.Windows.Forms.Padding(3);
            this.tpEMSConf.Size = new System.Drawing.Size(831, 447);
            this.tpEMSConf.TabIndex = 0;
            this.tpEMSConf.Text = "JMS Configuration";
            this.tpEMSConf.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel4.ColumnCount = 4;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 91F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Controls.Add(this.btnJMSConfModify, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnJMSConfAdd, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnJMSConfDelete, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.Btn_PurgeAll, 3, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(446, 406);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(377, 35);
            this.tableLayoutPanel4.TabIndex = 9;
            // 
            // btnJMSConfModify
            // 
            this.btnJMSConfModify.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnJMSConfModify.Location = new System.Drawing.Point(103, 3);
            this.btnJMSConfModify.Name = "btnJMSConfModify";
            this.btnJMSConfModify.Size = new System.Drawing.Size(75, 23);
            this.btnJMSConfModify.TabIndex = 3;
            this.btnJMSConfModify.Text = "Modify";
            this.btnJMSConfModify.UseVisualStyleBackColor = true;
            this.btnJMSConfModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnJMSConfAdd
            // 
            this.btnJMSConfAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnJMSConfAdd.Location = new System.Drawing.Point(3, 3);
            this.btnJMSConfAdd.Name = "btnJMSConfAdd";
            this.btnJMSConfAdd.Size = new System.Drawing.Size(75, 23);
            this.btnJMSConfAdd.TabIndex = 2;
            this.btnJMSConfAdd.Text = "Add";
            this.btnJMSConfAdd.UseVisualStyleBackColor = true;
            this.btnJMSConfAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnJMSConfDelete
            // 
            this.btnJMSConfDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnJMSConfDelete.Location = new System.Drawing.Point(197, 3);
            this.btnJMSConfDelete.Name = "btnJMSConfDelete";
            this.btnJMSConfDelete.Size = new System.Drawing.Size(75, 23);
            this.btnJMSConfDelete.TabIndex = 4;
            this.btnJMSConfDelete.Text = "Delete";
            this.btnJMSConfDelete.UseVisualStyleBackColor = true;
            this.btnJMSConfDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lsViewNotificationEMSConfig
            // 
            this.lsViewNotificationEMSConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsViewNotificationEMSConfig.CheckBoxes = true;
            this.lsViewNotificationEMSConfig.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIndex,
            this.chWebApplication,
            this.chSiteCollections,
            this.chEMSProviderURL,
            this.chEMSUserName,
            this.chClientID,
            this.chIsUsedJNDI,
            this.chJNDIContextURL,
            this.chJNDIContextFactory,
            this.chJNDIConnetionTopicFactory,
            this.chJNDIConnetionQueueFactory,
            this.chJNDIUserName,
            this.chIsUsedSSL,
            this.chTrustedCertsPath,
            this.chSSLIdentityFile,
            this.chTargetHostName});
            this.lsViewNotificationEMSConfig.GridLines = true;
            this.lsViewNotificationEMSConfig.HideSelection = false;
            this.lsViewNotificationEMSConfig.Location = new System.Drawing.Point(3, 12);
            this.lsViewNotificationEMSConfig.MultiSelect = false;
            this.lsViewNotificationEMSConfig.Name = "lsViewNotificationEMSConfig";
            this.lsViewNotificationEMSConfig.Size = new System.Drawing.Size(815, 369);
            this.lsViewNotificationEMSConfig.TabIndex = 1;
            this.lsViewNotificationEMSConfig.UseCompatibleStateImageBehavior = false;
            this.lsViewNotificationEMSConfig.View = System.Windows.Forms.View.Details;
            this.lsViewNotificationEMSConfig.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lsViewNotificationEMSConfig_ItemChecked);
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
            // chClientID
            // 
            this.chClientID.Text = "JMS Client ID";
            this.chClientID.Width = 93;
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
            this.chJNDIContextFactory.Width = 68;
            // 
            // chJNDIConnetionTopicFactory
            // 
            this.chJNDIConnetionTopicFactory.Text = "JNDI Connection Topic Factory";
            this.chJNDIConnetionTopicFactory.Width = 109;
            // 
            // chJNDIConnetionQueueFactory
            // 
            this.chJNDIConnetionQueueFactory.Text = "JNDI Connection Queue Factory";
            // 
            // chJNDIUserName
            // 
            this.chJNDIUserName.Text = "JNDI User Name";
            // 
            // chIsUsedSSL
            // 
            this.chIsUsedSSL.Text = "Used SSL";
            // 
            // chTrustedCertsPath
            // 
            this.chTrustedCertsPath.Text = "Trusted Certs Files";
            // 
            // chSSLIdentityFile
            // 
            this.chSSLIdentityFile.Text = "SSL Identity File";
            // 
            // chTargetHostName
            // 
            this.chTargetHostName.Text = "Target Host Name";
            // 
            // tabCntrl
            // 
            this.tabCntrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCntrl.Controls.Add(this.tpEMSConf);
            this.tabCntrl.Controls.Add(this.tpJMSDestination);
            this.tabCntrl.Controls.Add(this.tpRegisterEventHandler);
            this.tabCntrl.Location = new System.Drawing.Point(3, 2);
            this.tabCntrl.Name = "tabCntrl";
            this.tabCntrl.SelectedIndex = 0;
            this.tabCntrl.Size = new System.Drawing.Size(839, 473);
            this.tabCntrl.TabIndex = 0;
            this.tabCntrl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabCntrl_Selecting);
            // 
            // tpJMSDestination
            // 
            this.tpJMSDestination.Controls.Add(this.tableLayoutPanel3);
            this.tpJMSDestination.Controls.Add(this.lsViewListJMSDestination);
            this.tpJMSDestination.Controls.Add(this.tableLayoutPanel5);
            this.tpJMSDestination.Location = new System.Drawing.Point(4, 22);
            this.tpJMSDestination.Name = "tpJMSDestination";
            this.tpJMSDestination.Padding = new System.Windows.Forms.Padding(3);
            this.tpJMSDestination.Size = new System.Drawing.Size(831, 447);
            this.tpJMSDestination.TabIndex = 4;
            this.tpJMSDestination.Text = "JMS Destination Configuration";
            this.tpJMSDestination.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 9;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.Controls.Add(this.btnSelectNoneJMSDes, 8, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnSelectAllJMSDes, 6, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnAddJMSDestination, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnUpdateJMSDes, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnDeleteJMSDes, 4, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(181, 147);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(547, 30);
            this.tableLayoutPanel3.TabIndex = 18;
            // 
            // btnSelectNoneJMSDes
            // 
            this.btnSelectNoneJMSDes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectNoneJMSDes.Location = new System.Drawing.Point(443, 3);
            this.btnSelectNoneJMSDes.Name = "btnSelectNoneJMSDes";
            this.btnSelectNoneJMSDes.Size = new System.Drawing.Size(100, 23);
            this.btnSelectNoneJMSDes.TabIndex = 17;
            this.btnSelectNoneJMSDes.Text = "Select None";
            this.btnSelectNoneJMSDes.UseVisualStyleBackColor = true;
            this.btnSelectNoneJMSDes.Click += new System.EventHandler(this.btnSelectNoneJMSDes_Click);
            // 
            // btnSelectAllJMSDes
            // 
            this.btnSelectAllJMSDes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectAllJMSDes.Location = new System.Drawing.Point(333, 3);
            this.btnSelectAllJMSDes.Name = "btnSelectAllJMSDes";
            this.btnSelectAllJMSDes.Size = new System.Drawing.Size(94, 23);
            this.btnSelectAllJMSDes.TabIndex = 16;
            this.btnSelectAllJMSDes.Text = "Select All";
            this.btnSelectAllJMSDes.UseVisualStyleBackColor = true;
            this.btnSelectAllJMSDes.Click += new System.EventHandler(this.btnSelectAllJMSDes_Click);
            // 
            // btnAddJMSDestination
            // 
            this.btnAddJMSDestination.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddJMSDestination.Location = new System.Drawing.Point(3, 3);
            this.btnAddJMSDestination.Name = "btnAddJMSDestination";
            this.btnAddJMSDestination.Size = new System.Drawing.Size(95, 23);
            this.btnAddJMSDestination.TabIndex = 13;
            this.btnAddJMSDestination.Text = "Add";
            this.btnAddJMSDestination.UseVisualStyleBackColor = true;
            this.btnAddJMSDestination.Click += new System.EventHandler(this.btnAddJMSDestination_Click);
            // 
            // btnUpdateJMSDes
            // 
            this.btnUpdateJMSDes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateJMSDes.Location = new System.Drawing.Point(113, 3);
            this.btnUpdateJMSDes.Name = "btnUpdateJMSDes";
            this.btnUpdateJMSDes.Size = new System.Drawing.Size(94, 23);
            this.btnUpdateJMSDes.TabIndex = 14;
            this.btnUpdateJMSDes.Text = "Modify";
            this.btnUpdateJMSDes.UseVisualStyleBackColor = true;
            this.btnUpdateJMSDes.Click += new System.EventHandler(this.btnUpdateJMSDes_Click);
            // 
            // btnDeleteJMSDes
            // 
            this.btnDeleteJMSDes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteJMSDes.Location = new System.Drawing.Point(223, 3);
            this.btnDeleteJMSDes.Name = "btnDeleteJMSDes";
            this.btnDeleteJMSDes.Size = new System.Drawing.Size(94, 23);
            this.btnDeleteJMSDes.TabIndex = 15;
            this.btnDeleteJMSDes.Text = "Delete";
            this.btnDeleteJMSDes.UseVisualStyleBackColor = true;
            this.btnDeleteJMSDes.Click += new System.EventHandler(this.btnDeleteJMSDes_Click);
            // 
            // lsViewListJMSDestination
            // 
            this.lsViewListJMSDestination.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsViewListJMSDestination.CheckBoxes = true;
            this.lsViewListJMSDestination.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIndexName,
            this.chWebApplicationNM,
            this.chRootURL,
            this.chWebURL,
            this.chListName,
            this.chEMSURL,
            this.chDesName,
            this.chNotificationType,
            this.chConnectionFactoryType});
            this.lsViewListJMSDestination.GridLines = true;
            this.lsViewListJMSDestination.HideSelection = false;
            this.lsViewListJMSDestination.Location = new System.Drawing.Point(13, 195);
            this.lsViewListJMSDestination.Name = "lsViewListJMSDestination";
            this.lsViewListJMSDestination.Size = new System.Drawing.Size(818, 242);
            this.lsViewListJMSDestination.TabIndex = 18;
            this.lsViewListJMSDestination.UseCompatibleStateImageBehavior = false;
            this.lsViewListJMSDestination.View = System.Windows.Forms.View.Details;
            // 
            // chIndexName
            // 
            this.chIndexName.Text = "Index";
            this.chIndexName.Width = 45;
            // 
            // chWebApplicationNM
            // 
            this.chWebApplicationNM.Text = "Web Application Name";
            this.chWebApplicationNM.Width = 130;
            // 
            // chRootURL
            // 
            this.chRootURL.Text = "Site Colletion Name";
            this.chRootURL.Width = 133;
            // 
            // chWebURL
            // 
            this.chWebURL.Text = "Web Name";
            this.chWebURL.Width = 91;
            // 
            // chListName
            // 
            this.chListName.Text = "List Name";
            this.chListName.Width = 88;
            // 
            // chEMSURL
            // 
            this.chEMSURL.Text = "JMS Server URL";
            this.chEMSURL.Width = 122;
            // 
            // chDesName
            // 
            this.chDesName.Text = "Destination Name";
            this.chDesName.Width = 108;
            // 
            // chNotificationType
            // 
            this.chNotificationType.Text = "Notification Type";
            this.chNotificationType.Width = 101;
            // 
            // chConnectionFactoryType
            // 
            this.chConnectionFactoryType.Text = "Connection Factory Type";
            this.chConnectionFactoryType.Width = 148;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 4;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel5.Controls.Add(this.label1, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.cmbSiteCollections4JMSDes, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.label16, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.cmbWebnames4JMSDes, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.label17, 2, 2);
            this.tableLayoutPanel5.Controls.Add(this.cmbListName4JMSDes, 3, 2);
            this.tableLayoutPanel5.Controls.Add(this.label12, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.label15, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.cmbWebApplications4JMSDes, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.label18, 2, 3);
            this.tableLayoutPanel5.Controls.Add(this.cmbJMSConnectionFactoryType, 3, 3);
            this.tableLayoutPanel5.Controls.Add(this.cmbNotificationType4JMSDes, 1, 3);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(13, 16);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 4;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(818, 120);
            this.tableLayoutPanel5.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 98);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Notification Type:";
            // 
            // cmbSiteCollections4JMSDes
            // 
            this.cmbSiteCollections4JMSDes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel5.SetColumnSpan(this.cmbSiteCollections4JMSDes, 3);
            this.cmbSiteCollections4JMSDes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSiteCollections4JMSDes.Enabled = false;
            this.cmbSiteCollections4JMSDes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSiteCollections4JMSDes.FormattingEnabled = true;
            this.cmbSiteCollections4JMSDes.Location = new System.Drawing.Point(207, 34);
            this.cmbSiteCollections4JMSDes.Name = "cmbSiteCollections4JMSDes";
            this.cmbSiteCollections4JMSDes.Size = new System.Drawing.Size(605, 21);
            this.cmbSiteCollections4JMSDes.Sorted = true;
            this.cmbSiteCollections4JMSDes.TabIndex = 4;
            this.cmbSiteCollections4JMSDes.SelectedIndexChanged += new System.EventHandler(this.cmbSiteCollections4JMSDes_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(3, 68);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(73, 13);
            this.label16.TabIndex = 5;
            this.label16.Text = "Web Name:";
            // 
            // cmbWebnames4JMSDes
            // 
            this.cmbWebnames4JMSDes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWebnames4JMSDes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbWebnames4JMSDes.FormattingEnabled = true;
            this.cmbWebnames4JMSDes.Location = new System.Drawing.Point(207, 63);
            this.cmbWebnames4JMSDes.MaxDropDownItems = 100;
            this.cmbWebnames4JMSDes.Name = "cmbWebnames4JMSDes";
            this.cmbWebnames4JMSDes.Size = new System.Drawing.Size(198, 21);
            this.cmbWebnames4JMSDes.Sorted = true;
            this.cmbWebnames4JMSDes.TabIndex = 6;
            this.cmbWebnames4JMSDes.SelectedIndexChanged += new System.EventHandler(this.cmbWebnames4JMSDes_SelectedIndexChanged);
            // 
            // label17
            // 
            this.label17.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(411, 68);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(67, 13);
            this.label17.TabIndex = 7;
            this.label17.Text = "List Name:";
            // 
            // cmbListName4JMSDes
            // 
            this.cmbListName4JMSDes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbListName4JMSDes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbListName4JMSDes.FormattingEnabled = true;
            this.cmbListName4JMSDes.Location = new System.Drawing.Point(574, 63);
            this.cmbListName4JMSDes.MaxDropDownItems = 100;
            this.cmbListName4JMSDes.Name = "cmbListName4JMSDes";
            this.cmbListName4JMSDes.Size = new System.Drawing.Size(238, 21);
            this.cmbListName4JMSDes.Sorted = true;
            this.cmbListName4JMSDes.TabIndex = 8;
            this.cmbListName4JMSDes.SelectedIndexChanged += new System.EventHandler(this.cmbListName4JMSDes_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(3, 8);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(170, 13);
            this.label12.TabIndex = 1;
            this.label12.Text = "SharePoint Web Application:";
            // 
            // label15
            // 
            this.label15.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(3, 38);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(159, 13);
            this.label15.TabIndex = 3;
            this.label15.Text = "SharePoint Site Collection:";
            // 
            // cmbWebApplications4JMSDes
            // 
            this.cmbWebApplications4JMSDes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel5.SetColumnSpan(this.cmbWebApplications4JMSDes, 3);
            this.cmbWebApplications4JMSDes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWebApplications4JMSDes.Enabled = false;
            this.cmbWebApplications4JMSDes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbWebApplications4JMSDes.FormattingEnabled = true;
            this.cmbWebApplications4JMSDes.Location = new System.Drawing.Point(207, 4);
            this.cmbWebApplications4JMSDes.Name = "cmbWebApplications4JMSDes";
            this.cmbWebApplications4JMSDes.Size = new System.Drawing.Size(605, 21);
            this.cmbWebApplications4JMSDes.Sorted = true;
            this.cmbWebApplications4JMSDes.TabIndex = 2;
            this.cmbWebApplications4JMSDes.SelectedIndexChanged += new System.EventHandler(this.cmbWebApplications4JMSDes_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(411, 98);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(153, 13);
            this.label18.TabIndex = 11;
            this.label18.Text = "Connection Factory Type:";
            // 
            // cmbJMSConnectionFactoryType
            // 
            this.cmbJMSConnectionFactoryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJMSConnectionFactoryType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbJMSConnectionFactoryType.FormattingEnabled = true;
            this.cmbJMSConnectionFactoryType.Location = new System.Drawing.Point(574, 93);
            this.cmbJMSConnectionFactoryType.MaxDropDownItems = 100;
            this.cmbJMSConnectionFactoryType.Name = "cmbJMSConnectionFactoryType";
            this.cmbJMSConnectionFactoryType.Size = new System.Drawing.Size(238, 21);
            this.cmbJMSConnectionFactoryType.Sorted = true;
            this.cmbJMSConnectionFactoryType.TabIndex = 12;
            this.cmbJMSConnectionFactoryType.SelectedIndexChanged += new System.EventHandler(this.cmbJMSConnectionFactoryType_SelectedIndexChanged);
            // 
            // cmbNotificationType4JMSDes
            // 
            this.cmbNotificationType4JMSDes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNotificationType4JMSDes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbNotificationType4JMSDes.FormattingEnabled = true;
            this.cmbNotificationType4JMSDes.Location = new System.Drawing.Point(207, 93);
            this.cmbNotificationType4JMSDes.Name = "cmbNotificationType4JMSDes";
            this.cmbNotificationType4JMSDes.Size = new System.Drawing.Size(198, 21);
            this.cmbNotificationType4JMSDes.Sorted = true;
            this.cmbNotificationType4JMSDes.TabIndex = 10;
            this.cmbNotificationType4JMSDes.SelectedIndexChanged += new System.EventHandler(this.cmbNotificationType4JMSDes_SelectedIndexChanged);
            // 
            // Btn_PurgeAll
            // 
            this.Btn_PurgeAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Btn_PurgeAll.Location = new System.Drawing.Point(288, 3);
            this.Btn_PurgeAll.Name = "Btn_PurgeAll";
            this.Btn_PurgeAll.Size = new System.Drawing.Size(75, 23);
            this.Btn_PurgeAll.TabIndex = 5;
            this.Btn_PurgeAll.Text = "Purge All";
            this.Btn_PurgeAll.UseVisualStyleBackColor = true;
            this.Btn_PurgeAll.Click += new System.EventHandler(this.Btn_PurgeAll_Click);
            // 
            // IndexForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(842, 473);
            this.Controls.Add(this.tabCntrl);
            this.Name = "IndexForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TIBCO ActiveMatrix BusinessWorks Plug-in for Microsoft SharePoint - Notification" +
                " Configuration Management";
            this.Load += new System.EventHandler(this.IndexForm_Load);
            this.tpRegisterEventHandler.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tpEMSConf.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tabCntrl.ResumeLayout(false);
            this.tpJMSDestination.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.ResumeLayout(false);

		}		
		#endregion

        private TabPage tpRegisterEventHandler;
        private TableLayoutPanel tableLayoutPanel1;
        private ComboBox cmbEventType;
        private ComboBox cmbListName4EventBinding;
        private Label label5;
        private Label label3;
        private Label label4;
        private ComboBox cmbWebName4EventBinding;
        private Button btnRegisterEventType;
        private TabPage tpEMSConf;
        private ListView lsViewNotificationEMSConfig;
        private ColumnHeader chIndex;
        private ColumnHeader chJNDIContextFactory;
        private ColumnHeader chEMSProviderURL;
        private ColumnHeader chEMSUserName;
        private ColumnHeader chClientID;
        private ColumnHeader chIsUsedJNDI;
        private ColumnHeader chJNDIConnetionTopicFactory;
        private Button btnJMSConfDelete;
        private TabControl tabCntrl;
        private TableLayoutPanel tableLayoutPanel2;
        private Button btnJMSConfAdd;
        private Button btnJMSConfModify;
        private TabPage tpJMSDestination;
        private ColumnHeader chJNDIContextURL;
        private ColumnHeader chJNDIUserName;
        private TableLayoutPanel tableLayoutPanel4;
        private ColumnHeader chSiteCollections;
        private TableLayoutPanel tableLayoutPanel5;
        private Label label16;
        private ComboBox cmbListName4JMSDes;
        private Label label17;
        private ComboBox cmbWebnames4JMSDes;
        private Label label18;
        private ComboBox cmbNotificationType4JMSDes;
        private Button btnUpdateJMSDes;
        private Button btnDeleteJMSDes;
        private ListView lsViewListJMSDestination;
        private ColumnHeader chIndexName;
        private ColumnHeader chWebURL;
        private ColumnHeader chListName;
        private ColumnHeader chNotificationType;
        private ColumnHeader chDesName;
        private ColumnHeader chRootURL;
        private ColumnHeader chEMSURL;
        private Button btnAddJMSDestination;
        private ColumnHeader chWebApplication;
        private Label label2;
        private Label label10;
        private ComboBox cmbSiteCollections4EventBinding;
        private ComboBox cmbWebApplications4EventBinding;
        private Label label12;
        private Label label15;	
		private ComboBox cmbSiteCollections4JMSDes;
		private ComboBox cmbWebApplications4JMSDes;
        private ListView lsViewListOperationNames;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader9;
        private ColumnHeader chWebApplicationNM;
        private Button btnUnRegisterEventType;
        private ColumnHeader chJNDIConnetionQueueFactory;
        private ColumnHeader chIsUsedSSL;
        private ColumnHeader chTrustedCertsPath;
        private ColumnHeader chSSLIdentityFile;
        private ColumnHeader chConnectionFactoryType;
        private Label label1;
        private ComboBox cmbJMSConnectionFactoryType;
        private TableLayoutPanel tableLayoutPanel3;
        private Button btnSelectAllJMSDes;
        private Button btnSelectNoneJMSDes;
        private ColumnHeader chTargetHostName;
        private Button Btn_PurgeAll;
	}
}
