/*
 * WPF control showing network data as two tables; SetData wraps the same network object in an
 * edges model and a nodes model for the two views.
 */
using BaseLib.Forms.Table;
using PerseusLib.Api.NetworkApi;
using PerseusApi.Generic;
using System.Windows.Controls;

namespace PerseusLib.Data.Network
{


    /// <summary>
    /// Interaction logic for NetworkControl.xaml
    /// </summary>
    public partial class NetworkControl : UserControl
    {
        public NetworkControl()
        {
            InitializeComponent();
        }

        public void SetData(IData mdata)
        {
            // Data that is not INetworkData makes this cast throw, leaving both views unchanged.
            EdgesTableView.TableModel = new EdgesTable((INetworkData)mdata);
            NodesTableView.TableModel = new NodesTable((INetworkData)mdata);
        }
    }
}
