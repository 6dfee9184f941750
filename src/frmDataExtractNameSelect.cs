namespace ElvoLix
{
    using DevExpress.XtraEditors;

    /// <summary>
    /// Asks for the name under which a table list is saved.
    /// </summary>
    public partial class frmDataExtractNameSelect : XtraForm
    {
        public frmDataExtractNameSelect()
        {
            this.InitializeComponent();
        }

        public string FriendlyName => this.txtFriendlyName.Text;
    }
}
