using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace COM1000AudioStreamer.Helpers
{
    /// <summary>
    /// Lists this PC's IPv4 addresses by network adapter. Choosing one (Select, or a double-click)
    /// puts it in the LocalIPAddress setting, which the Settings tab shows at once; it is saved
    /// with Save Settings.
    /// </summary>
    public partial class LocalIPAddress : Form
    {
        public LocalIPAddress()
        {
            InitializeComponent();

            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation addr in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (addr.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ListViewItem item = new ListViewItem(adapter.Name);
                        item.SubItems.Add(addr.Address.ToString());
                        listView_addresses.Items.Add(item);
                    }
                }
            }
        }

        private void SelectAddress()
        {
            if (listView_addresses.SelectedItems.Count == 0) return;

            Properties.Settings.Default.LocalIPAddress = listView_addresses.SelectedItems[0].SubItems[1].Text;

            // Mono's data binding does not follow the settings' PropertyChanged event, so the
            // controls bound to the setting are refreshed here.
            foreach (Form form in Application.OpenForms)
            {
                ReadLocalIPAddressBindings(form);
            }
            this.Close();
        }

        private static void ReadLocalIPAddressBindings(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                {
                    if (binding.DataSource == Properties.Settings.Default && binding.BindingMemberInfo.BindingField == "LocalIPAddress")
                    {
                        binding.ReadValue();
                    }
                }
                ReadLocalIPAddressBindings(control);
            }
        }

        private void button_select_Click(object sender, EventArgs e)
        {
            SelectAddress();
        }

        private void listView_addresses_DoubleClick(object sender, EventArgs e)
        {
            SelectAddress();
        }
    }
}
