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
            this.tilesetPanel = new OcarinaRoomEditor.ImagePanel();
            this.roomPanel = new OcarinaRoomEditor.ImagePanel();
            this.SuspendLayout();
            // 
            // tilesetPanel
            // 
            this.tilesetPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.tilesetPanel.Name = "tilesetPanel";
            this.tilesetPanel.Size = new System.Drawing.Size( 280, 480 );
            // 
            // roomPanel
            // 
            this.roomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.roomPanel.Name = "roomPanel";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size( 1000, 600 );
            this.Controls.Add( this.roomPanel );
            this.Controls.Add( this.tilesetPanel );
            this.Name = "MainForm";
            this.Text = "Ocarina Room Editor";
            this.ResumeLayout( false );
        }

        #endregion

        private ImagePanel tilesetPanel;
        private ImagePanel roomPanel;
    }
}
