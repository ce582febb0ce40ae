namespace OcarinaRoomEditor
{
    partial class ExportForm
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
            this.components = new System.ComponentModel.Container();
            this.treeView = new System.Windows.Forms.TreeView();
            this.treeImages = new System.Windows.Forms.ImageList( this.components );
            this.backgroundLabel = new System.Windows.Forms.Label();
            this.backgroundList = new System.Windows.Forms.ListBox();
            this.backgroundPanel = new OcarinaRoomEditor.ImagePanel();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameBox = new System.Windows.Forms.TextBox();
            this.lowerDepthLabel = new System.Windows.Forms.Label();
            this.lowerDepthBox = new System.Windows.Forms.NumericUpDown();
            this.upperDepthLabel = new System.Windows.Forms.Label();
            this.upperDepthBox = new System.Windows.Forms.NumericUpDown();
            this.refactorBox = new System.Windows.Forms.CheckBox();
            this.exportButton = new System.Windows.Forms.Button();
            ( (System.ComponentModel.ISupportInitialize)( this.lowerDepthBox ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.upperDepthBox ) ).BeginInit();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.treeView.ImageList = this.treeImages;
            this.treeView.Location = new System.Drawing.Point( 12, 12 );
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size( 250, 400 );
            // 
            // treeImages
            // 
            this.treeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.treeImages.ImageSize = new System.Drawing.Size( 16, 16 );
            // 
            // backgroundLabel
            // 
            this.backgroundLabel.AutoSize = true;
            this.backgroundLabel.Location = new System.Drawing.Point( 275, 12 );
            this.backgroundLabel.Name = "backgroundLabel";
            this.backgroundLabel.Text = "Tileset background";
            // 
            // backgroundList
            // 
            this.backgroundList.DisplayMember = "Name";
            this.backgroundList.Location = new System.Drawing.Point( 275, 32 );
            this.backgroundList.Name = "backgroundList";
            this.backgroundList.Size = new System.Drawing.Size( 150, 199 );
            this.backgroundList.SelectedIndexChanged += new System.EventHandler( this.backgroundList_SelectedIndexChanged );
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.CheckerBoard = true;
            this.backgroundPanel.Location = new System.Drawing.Point( 435, 32 );
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size( 200, 200 );
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point( 275, 250 );
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "New room name";
            // 
            // nameBox
            // 
            this.nameBox.Location = new System.Drawing.Point( 400, 247 );
            this.nameBox.Name = "nameBox";
            this.nameBox.Size = new System.Drawing.Size( 150, 20 );
            // 
            // lowerDepthLabel
            // 
            this.lowerDepthLabel.AutoSize = true;
            this.lowerDepthLabel.Location = new System.Drawing.Point( 275, 280 );
            this.lowerDepthLabel.Name = "lowerDepthLabel";
            this.lowerDepthLabel.Text = "Lower depth";
            // 
            // lowerDepthBox
            // 
            this.lowerDepthBox.Location = new System.Drawing.Point( 400, 277 );
            this.lowerDepthBox.Maximum = new decimal( new int[] { 1000000000, 0, 0, 0 } );
            this.lowerDepthBox.Minimum = new decimal( new int[] { 1000000000, 0, 0, -2147483648 } );
            this.lowerDepthBox.Name = "lowerDepthBox";
            this.lowerDepthBox.Size = new System.Drawing.Size( 150, 20 );
            this.lowerDepthBox.Value = new decimal( new int[] { 1000000, 0, 0, 0 } );
            // 
            // upperDepthLabel
            // 
            this.upperDepthLabel.AutoSize = true;
            this.upperDepthLabel.Location = new System.Drawing.Point( 275, 310 );
            this.upperDepthLabel.Name = "upperDepthLabel";
            this.upperDepthLabel.Text = "Upper depth";
            // 
            // upperDepthBox
            // 
            this.upperDepthBox.Location = new System.Drawing.Point( 400, 307 );
            this.upperDepthBox.Maximum = new decimal( new int[] { 1000000000, 0, 0, 0 } );
            this.upperDepthBox.Minimum = new decimal( new int[] { 1000000000, 0, 0, -2147483648 } );
            this.upperDepthBox.Name = "upperDepthBox";
            this.upperDepthBox.Size = new System.Drawing.Size( 150, 20 );
            // 
            // refactorBox
            // 
            this.refactorBox.AutoSize = true;
            this.refactorBox.Location = new System.Drawing.Point( 275, 340 );
            this.refactorBox.Name = "refactorBox";
            this.refactorBox.Text = "Renumber all tile ids";
            // 
            // exportButton
            // 
            this.exportButton.Location = new System.Drawing.Point( 275, 375 );
            this.exportButton.Name = "exportButton";
            this.exportButton.Text = "Export";
            this.exportButton.Click += new System.EventHandler( this.exportButton_Click );
            // 
            // ExportForm
            // 
            this.ClientSize = new System.Drawing.Size( 650, 425 );
            this.Controls.Add( this.treeView );
            this.Controls.Add( this.backgroundLabel );
            this.Controls.Add( this.backgroundList );
            this.Controls.Add( this.backgroundPanel );
            this.Controls.Add( this.nameLabel );
            this.Controls.Add( this.nameBox );
            this.Controls.Add( this.lowerDepthLabel );
            this.Controls.Add( this.lowerDepthBox );
            this.Controls.Add( this.upperDepthLabel );
            this.Controls.Add( this.upperDepthBox );
            this.Controls.Add( this.refactorBox );
            this.Controls.Add( this.exportButton );
            this.Name = "ExportForm";
            this.Text = "Export to Game Maker";
            ( (System.ComponentModel.ISupportInitialize)( this.lowerDepthBox ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.upperDepthBox ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.ImageList treeImages;
        private System.Windows.Forms.Label backgroundLabel;
        private System.Windows.Forms.ListBox backgroundList;
        private ImagePanel backgroundPanel;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameBox;
        private System.Windows.Forms.Label lowerDepthLabel;
        private System.Windows.Forms.NumericUpDown lowerDepthBox;
        private System.Windows.Forms.Label upperDepthLabel;
        private System.Windows.Forms.NumericUpDown upperDepthBox;
        private System.Windows.Forms.CheckBox refactorBox;
        private System.Windows.Forms.Button exportButton;
    }
}
