namespace OcarinaRoomEditor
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
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newRoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openTilesetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openRoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveRoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.checkerboardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.magnifyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.modeBox = new System.Windows.Forms.ComboBox();
            this.layerBox = new System.Windows.Forms.ComboBox();
            this.widthLabel = new System.Windows.Forms.Label();
            this.widthBox = new System.Windows.Forms.NumericUpDown();
            this.heightLabel = new System.Windows.Forms.Label();
            this.heightBox = new System.Windows.Forms.NumericUpDown();
            this.colorButton = new System.Windows.Forms.Button();
            this.resetButton = new System.Windows.Forms.Button();
            this.tilesetPanel = new OcarinaRoomEditor.ImagePanel();
            this.shapeList = new System.Windows.Forms.ListBox();
            this.roomPanel = new OcarinaRoomEditor.ImagePanel();
            this.menuStrip.SuspendLayout();
            this.toolPanel.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.widthBox ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.heightBox ) ).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.viewMenu} );
            this.menuStrip.Name = "menuStrip";
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.newRoomMenuItem,
            this.openTilesetMenuItem,
            this.openRoomMenuItem,
            this.saveRoomMenuItem,
            this.exportMenuItem,
            this.exitMenuItem} );
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            // 
            // newRoomMenuItem
            // 
            this.newRoomMenuItem.Name = "newRoomMenuItem";
            this.newRoomMenuItem.Text = "&New room";
            this.newRoomMenuItem.Click += new System.EventHandler( this.newRoomMenuItem_Click );
            // 
            // openTilesetMenuItem
            // 
            this.openTilesetMenuItem.Name = "openTilesetMenuItem";
            this.openTilesetMenuItem.Text = "Open &tileset...";
            this.openTilesetMenuItem.Click += new System.EventHandler( this.openTilesetMenuItem_Click );
            // 
            // openRoomMenuItem
            // 
            this.openRoomMenuItem.Name = "openRoomMenuItem";
            this.openRoomMenuItem.Text = "&Open room...";
            this.openRoomMenuItem.Click += new System.EventHandler( this.openRoomMenuItem_Click );
            // 
            // saveRoomMenuItem
            // 
            this.saveRoomMenuItem.Name = "saveRoomMenuItem";
            this.saveRoomMenuItem.Text = "&Save room...";
            this.saveRoomMenuItem.Click += new System.EventHandler( this.saveRoomMenuItem_Click );
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Text = "&Export to Game Maker...";
            this.exportMenuItem.Click += new System.EventHandler( this.exportMenuItem_Click );
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler( this.exitMenuItem_Click );
            // 
            // viewMenu
            // 
            this.viewMenu.DropDownItems.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.checkerboardMenuItem,
            this.magnifyMenuItem} );
            this.viewMenu.Name = "viewMenu";
            this.viewMenu.Text = "&View";
            // 
            // checkerboardMenuItem
            // 
            this.checkerboardMenuItem.CheckOnClick = true;
            this.checkerboardMenuItem.Name = "checkerboardMenuItem";
            this.checkerboardMenuItem.Text = "&Checkerboard";
            this.checkerboardMenuItem.CheckedChanged += new System.EventHandler( this.checkerboardMenuItem_CheckedChanged );
            // 
            // magnifyMenuItem
            // 
            this.magnifyMenuItem.CheckOnClick = true;
            this.magnifyMenuItem.Name = "magnifyMenuItem";
            this.magnifyMenuItem.Text = "&Magnify";
            this.magnifyMenuItem.CheckedChanged += new System.EventHandler( this.magnifyMenuItem_CheckedChanged );
            // 
            // toolPanel
            // 
            this.toolPanel.AutoSize = true;
            this.toolPanel.Controls.Add( this.modeBox );
            this.toolPanel.Controls.Add( this.layerBox );
            this.toolPanel.Controls.Add( this.widthLabel );
            this.toolPanel.Controls.Add( this.widthBox );
            this.toolPanel.Controls.Add( this.heightLabel );
            this.toolPanel.Controls.Add( this.heightBox );
            this.toolPanel.Controls.Add( this.colorButton );
            this.toolPanel.Controls.Add( this.resetButton );
            this.toolPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolPanel.Name = "toolPanel";
            // 
            // modeBox
            // 
            this.modeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeBox.Items.AddRange( new object[] {
            "Tiles",
            "Rectangle",
            "Triangle"} );
            this.modeBox.Name = "modeBox";
            this.modeBox.Size = new System.Drawing.Size( 100, 21 );
            // 
            // layerBox
            // 
            this.layerBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.layerBox.Items.AddRange( new object[] {
            "Lower",
            "Upper"} );
            this.layerBox.Name = "layerBox";
            this.layerBox.Size = new System.Drawing.Size( 80, 21 );
            // 
            // widthLabel
            // 
            this.widthLabel.AutoSize = true;
            this.widthLabel.Margin = new System.Windows.Forms.Padding( 3, 6, 0, 0 );
            this.widthLabel.Name = "widthLabel";
            this.widthLabel.Text = "Width";
            // 
            // widthBox
            // 
            this.widthBox.Increment = new decimal( new int[] { 16, 0, 0, 0 } );
            this.widthBox.Maximum = new decimal( new int[] { 16000, 0, 0, 0 } );
            this.widthBox.Minimum = new decimal( new int[] { 16, 0, 0, 0 } );
            this.widthBox.Name = "widthBox";
            this.widthBox.Size = new System.Drawing.Size( 60, 20 );
            this.widthBox.Value = new decimal( new int[] { 640, 0, 0, 0 } );
            // 
            // heightLabel
            // 
            this.heightLabel.AutoSize = true;
            this.heightLabel.Margin = new System.Windows.Forms.Padding( 3, 6, 0, 0 );
            this.heightLabel.Name = "heightLabel";
            this.heightLabel.Text = "Height";
            // 
            // heightBox
            // 
            this.heightBox.Increment = new decimal( new int[] { 16, 0, 0, 0 } );
            this.heightBox.Maximum = new decimal( new int[] { 16000, 0, 0, 0 } );
            this.heightBox.Minimum = new decimal( new int[] { 16, 0, 0, 0 } );
            this.heightBox.Name = "heightBox";
            this.heightBox.Size = new System.Drawing.Size( 60, 20 );
            this.heightBox.Value = new decimal( new int[] { 480, 0, 0, 0 } );
            // 
            // colorButton
            // 
            this.colorButton.Name = "colorButton";
            this.colorButton.Text = "Color...";
            this.colorButton.Click += new System.EventHandler( this.colorButton_Click );
            // 
            // resetButton
            // 
            this.resetButton.AutoSize = true;
            this.resetButton.Name = "resetButton";
            this.resetButton.Text = "Reset shape";
            this.resetButton.Click += new System.EventHandler( this.resetButton_Click );
            // 
            // tilesetPanel
            // 
            this.tilesetPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.tilesetPanel.Name = "tilesetPanel";
            this.tilesetPanel.Size = new System.Drawing.Size( 280, 480 );
            this.tilesetPanel.MouseDown += new System.Windows.Forms.MouseEventHandler( this.tilesetPanel_MouseDown );
            // 
            // shapeList
            // 
            this.shapeList.Dock = System.Windows.Forms.DockStyle.Right;
            this.shapeList.Name = "shapeList";
            this.shapeList.Size = new System.Drawing.Size( 200, 480 );
            // 
            // roomPanel
            // 
            this.roomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roomPanel.Name = "roomPanel";
            this.roomPanel.MouseDown += new System.Windows.Forms.MouseEventHandler( this.roomPanel_MouseDown );
            this.roomPanel.MouseMove += new System.Windows.Forms.MouseEventHandler( this.roomPanel_MouseMove );
            this.roomPanel.MouseUp += new System.Windows.Forms.MouseEventHandler( this.roomPanel_MouseUp );
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size( 1000, 600 );
            this.Controls.Add( this.roomPanel );
            this.Controls.Add( this.shapeList );
            this.Controls.Add( this.tilesetPanel );
            this.Controls.Add( this.toolPanel );
            this.Controls.Add( this.menuStrip );
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "Ocarina Room Editor";
            this.menuStrip.ResumeLayout( false );
            this.menuStrip.PerformLayout();
            this.toolPanel.ResumeLayout( false );
            this.toolPanel.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.widthBox ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.heightBox ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem newRoomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openTilesetMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openRoomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveRoomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMenu;
        private System.Windows.Forms.ToolStripMenuItem checkerboardMenuItem;
        private System.Windows.Forms.ToolStripMenuItem magnifyMenuItem;
        private System.Windows.Forms.FlowLayoutPanel toolPanel;
        private System.Windows.Forms.ComboBox modeBox;
        private System.Windows.Forms.ComboBox layerBox;
        private System.Windows.Forms.Label widthLabel;
        private System.Windows.Forms.NumericUpDown widthBox;
        private System.Windows.Forms.Label heightLabel;
        private System.Windows.Forms.NumericUpDown heightBox;
        private System.Windows.Forms.Button colorButton;
        private System.Windows.Forms.Button resetButton;
        private ImagePanel tilesetPanel;
        private System.Windows.Forms.ListBox shapeList;
        private ImagePanel roomPanel;
    }
}
