/*
 * The data-logging preparation page, whose only logic is to re-raise its browse button's Click as
 * the parameterless browse_button_clicked event.
 */
using System.Windows;
using System.Windows.Controls;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Interaktionslogik für uc_wiz_prepare_data_logging.xaml
    /// </summary>
    public partial class uc_wiz_prepare_data_logging : UserControl
    {
        public delegate void browse_button_clicked_handler();
        public event browse_button_clicked_handler browse_button_clicked;

        public uc_wiz_prepare_data_logging()
        {
            InitializeComponent();
        }

        private void Ct_bu_browse_Click(object sender, RoutedEventArgs e)
        {
            // Carries no arguments, so the subscriber does all of the browse work.
            browse_button_clicked();
        }
    }
}
