/*
 * A user control with no logic of its own. The constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace prinoRo._0200_user_controls
{
    /// <summary>
    /// Interaktionslogik für test.xaml
    /// </summary>
    public partial class test : UserControl
    {
        public test()
        {
            InitializeComponent();
        }
    }
}
