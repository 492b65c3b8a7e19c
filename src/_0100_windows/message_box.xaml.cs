/*
 * Shows a modal dialog whose icon and buttons are chosen by an integer mode, and reports which
 * button closed it. show_message_box first sets the visible controls through show_mode, then fills
 * the title and text, then blocks in ShowDialog. Each button handler stores its MessageBoxResult
 * in v_message_box_result before closing the window, and show_message_box returns that field once
 * the dialog ends. A mouse-down handler lets the user drag the window.
 */
using System;
using System.Windows.Input;

namespace prinoRo._0100_windows
{
    /// <summary>
    /// A message box; the mode selects the icon and the buttons:
    /// 0, 1, 4, 5: ok, 2, 6: yes / no, 3: cancel / ok
    /// </summary>
    public partial class message_box : System.Windows.Window
    {
        /// <summary>
        /// Holds the result stored by the button that closed the window. If the window closes any
        /// other way, it keeps its default value, MessageBoxResult.None, and show_message_box
        /// returns that.
        /// </summary>
        private System.Windows.MessageBoxResult v_message_box_result;
        private Boolean v_window_is_moving = false;

        /// <summary>
        /// Sets every icon and button to Hidden first, so that only the ones chosen by mode are
        /// shown. Hidden, unlike Collapsed, keeps the layout space of the hidden controls. Any
        /// other mode, for example 7, leaves every icon and button hidden, so the dialog shows no
        /// button to close it.
        /// </summary>
        private void show_mode(int mode)
        {
            //hide all icons
            ct_im_0.Visibility = System.Windows.Visibility.Hidden;
            ct_im_1.Visibility = System.Windows.Visibility.Hidden;
            ct_im_2.Visibility = System.Windows.Visibility.Hidden;
            ct_im_3.Visibility = System.Windows.Visibility.Hidden;
            ct_im_4.Visibility = System.Windows.Visibility.Hidden;
            ct_im_5.Visibility = System.Windows.Visibility.Hidden;
            ct_im_6.Visibility = System.Windows.Visibility.Hidden;
            ct_bu_ok.Visibility = System.Windows.Visibility.Hidden;
            ct_bu_cancel.Visibility = System.Windows.Visibility.Hidden;
            ct_bu_yes.Visibility = System.Windows.Visibility.Hidden;
            ct_bu_no.Visibility = System.Windows.Visibility.Hidden;

            //show information by icon
            switch (mode)
            {
                case 0:
                    {
                        ct_im_0.Visibility = System.Windows.Visibility.Visible;
                        ct_bu_ok.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case 1:
                    {
                        ct_im_1.Visibility = System.Windows.Visibility.Visible;
                        ct_bu_ok.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case 2:
                    {
                        ct_im_2.Visibility = System.Windows.Visibility.Visible;
                        ct_bu_yes.Visibility = System.Windows.Visibility.Visible;
                        ct_bu_no.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case 3:
                    {
                        ct_im_3.Visibility = System.Windows.Visibility.Visible;
                        ct_bu_cancel.Visibility = System.Windows.Visibility.Visible;
                        ct_bu_ok.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case 4:
                    {
                        ct_im_4.Visibility = System.Windows.Visibility.Visible;
                        ct_bu_ok.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case 5:
                    {
                        ct_im_5.Visibility = System.Windows.Visibility.Visible;
                        ct_bu_ok.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case 6:
                    {
                        ct_im_6.Visibility = System.Windows.Visibility.Visible;
                        ct_bu_yes.Visibility = System.Windows.Visibility.Visible;
                        ct_bu_no.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                default:
                    break;
            }
        }

        public message_box()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ShowDialog throws on a window that has already been closed, so each message needs a new
        /// instance. Example: show_message_box("Save", "Save changes?", 2) shows the yes and no
        /// buttons and returns Yes or No.
        /// </summary>
        public System.Windows.MessageBoxResult show_message_box(string title, string message, int mode)
        {
            show_mode(mode);
            // The window caption gets a fixed prefix, while the title text block shows the plain
            // title.
            this.Title = "cyroLia " + title;   //imposto il titolo della finestra
            ct_la_title.Text = title;
            ct_tb_message.Text = message;
            // ShowDialog blocks until the window closes, so the return below reads the value
            // stored by the button that closed it.
            ShowDialog();
            return v_message_box_result;
        }

        private void ct_bu_ok_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            v_message_box_result = System.Windows.MessageBoxResult.OK;
            this.Close();
        }

        private void ct_bu_cancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            v_message_box_result = System.Windows.MessageBoxResult.Cancel;
            this.Close();
        }

        private void ct_bu_yes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            v_message_box_result = System.Windows.MessageBoxResult.Yes;
            this.Close();
        }

        private void ct_bu_no_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            v_message_box_result = System.Windows.MessageBoxResult.No;
            this.Close();
        }

        private void EV_0001_ct_bo_drag_move_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.v_window_is_moving = true;
            // DragMove throws unless the left mouse button is down, which holds inside this
            // handler. It returns only after the button is released, so the flag is true only
            // during the drag.
            this.DragMove();
            this.v_window_is_moving = false;
        }
    }
}
