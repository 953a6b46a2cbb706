/*
 * Checks the decoder, VTDU and central-server sections through their real controls. Tree and list
 * fields are read by name through ManagerFixture, and node clicks go straight to the private
 * NodeMouseClick handler. Detail pages are read from their StructView grids by field name. Each
 * check first waits until a value from the server has appeared, so that values left over from a
 * previous page are never read.
 */
using System;
using System.Windows.Forms;
using ElleVo;
using ElleVo.DecoderManager;
using ElleVo.PUControlManager;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// Decoders, forwarding servers and the central server: their sections as the server lists them.
    /// </summary>
    [Collection("Manager")]
    public class DecoderTests
    {
        private readonly ManagerFixture m_manager;
        private readonly DecoderManagerLeftSetting m_decoderLeft;

        public DecoderTests(ManagerFixture manager)
        {
            m_manager = manager;
            m_decoderLeft = manager.GlobalParam.globalPage.decoderManagerLeft;
        }

        /// <summary>
        /// Returns the second cell of the first row whose first cell equals field, or null when no
        /// row matches. Both cells are cast to string, and a null first cell simply does not match.
        /// </summary>
        private static string Value(StructView view, string field)
        {
            foreach (DataGridViewRow row in view.Rows)
            {
                if ((string)row.Cells[0].Value == field)
                {
                    return (string)row.Cells[1].Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Delivers a left single click on the node straight to the private handler, the same path
        /// a mouse click takes.
        /// </summary>
        private void click(TreeNode node)
        {
            ManagerFixture.Call(m_decoderLeft, "treeViewDecoder_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }

        // The tree lists the decoder with its decoding and display channels; the decoder opens its page with
        // its details and options, a decoding channel and a display channel theirs, as the server keeps them.
        [Fact]
        public void DecoderTreeOpensDecoderAndChannelPages()
        {
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_DECODER);
            TreeView tree = ManagerFixture.Field<TreeView>(m_decoderLeft, "treeViewDecoder");
            // The tree has one root, and the decoder sits under it keyed by its device ID.
            Assert.True(m_manager.WaitFor(() => tree.Nodes.Count == 1 && tree.Nodes[0].Nodes.ContainsKey("DEC_0001")), "decoder tree");
            TreeNode decoder = tree.Nodes[0].Nodes["DEC_0001"];
            Assert.Equal("Video wall decoder", decoder.Text);
            // The decoder's six child nodes hold its decoding and display channels together.
            Assert.Equal(6, decoder.Nodes.Count);
            GlobalPage page = m_manager.GlobalParam.globalPage;

            click(decoder);
            StructView device = ManagerFixture.Field<StructView>(page.decoderDeviceStartInfo, "structView");
            StructView options = ManagerFixture.Field<StructView>(page.decoderOptions, "structView");
            // Waiting for iTimeOut as well as for the page itself ensures the options have been
            // filled in before any field is read.
            Assert.True(m_manager.WaitFor(() => page.panelMainPage.Controls.Contains(page.decoderDeviceStartInfo) && Value(options, "iTimeOut") == "10"), "decoder page");
            Assert.Equal("DEC_0001", Value(device, "deviceId"));
            Assert.Equal("Video wall decoder", Value(device, "decoderName"));
            Assert.Equal("1", Value(options, "bOSD"));

            TreeNode decodingChannel = null;
            TreeNode displayChannel = null;
            // Channels are told apart by the last character of their text. The first node ending
            // in "1" is taken as the decoding channel, and the last node ending in "0" as the
            // display channel.
            foreach (TreeNode node in decoder.Nodes)
            {
                if (node.Text.EndsWith("1") && decodingChannel == null)
                {
                    decodingChannel = node;
                }
                if (node.Text.EndsWith("0"))
                {
                    displayChannel = node;
                }
            }
            click(decodingChannel);
            StructView decoding = ManagerFixture.Field<StructView>(page.decoderChannelStartInfo, "structView");
            // Waiting on iDecChanIndex as well as iPoolTime makes sure the grid belongs to this
            // channel before the title is checked.
            Assert.True(m_manager.WaitFor(() => page.panelMainPage.Controls.Contains(page.decoderChannelStartInfo) && Value(decoding, "iPoolTime") == "30" && Value(decoding, "iDecChanIndex") == "1"), "decoding channel page");
            Assert.Equal("DEC_0001 - 1", ManagerFixture.Field<Label>(page.decoderChannelStartInfo, "labelTitle").Text);

            click(displayChannel);
            StructView display = ManagerFixture.Field<StructView>(page.displayChannelStartInfo, "structView");
            // iWindowMode is awaited first, so the volume is read from the display channel's own
            // data.
            Assert.True(m_manager.WaitFor(() => page.panelMainPage.Controls.Contains(page.displayChannelStartInfo) && Value(display, "iWindowMode") == "4"), "display channel page");
            Assert.Equal("50", Value(display, "iPlaybackVolume"));
        }

        // The VTDU section lists the server's forwarding servers, the central-server section the
        // server the Manager is logged in to.
        [Fact]
        public void VtduAndCentralServerSectionsListTheirServers()
        {
            GlobalPage page = m_manager.GlobalParam.globalPage;
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_VTDU);
            ListBox vtdus = ManagerFixture.Field<ListBox>(page.vtduLeft, "listBoxVtdu");
            Assert.True(m_manager.WaitFor(() => vtdus.Items.Contains("VTDU_0001")), "forwarding servers");
            m_manager.MainPage.SelectButton(ElleVo.SmartEyeClient.SmartEyeKeyWnd.SMART_EYE_KEY_CENTRAL_SERVER);
            ListBox servers = ManagerFixture.Field<ListBox>(page.centralServerManagerLeft, "listBoxServer");
            Assert.True(m_manager.WaitFor(() => servers.Items.Count == 1), "central server");
            // The single entry must equal the alias of the default session the Manager is logged
            // in to.
            Assert.Equal(m_manager.GlobalParam.garnemexSession.DefaultSession.Alias, servers.Items[0]);
            Assert.StartsWith("SelraRix CMS (stand-in)", (string)servers.Items[0]);
        }
    }
}
