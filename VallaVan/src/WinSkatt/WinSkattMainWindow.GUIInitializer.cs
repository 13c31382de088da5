/*
 * Records a ribbon's tabs and their groups so that groups can be removed from view and later all
 * put back. Initialize takes a snapshot of the live ribbon into tabList and keeps the ribbon in
 * ribbonPanel. CollapseGroup then removes a group from the live ribbon only, leaving the snapshot
 * as it was. AddTabs rebuilds the ribbon from that snapshot. Initialize must run before the other
 * two, since they read ribbonPanel.
 */
namespace WinSkatt
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using CoreEventManager;
    using CoreMainForm;
    using ActiproSoftware.Windows.Controls.Ribbon;
    using ActiproSoftware.Windows.Controls.Ribbon.Controls;
    using System.Windows.Input.StylusPlugIns;
    using System.Windows.Threading;
    
    /// <summary>
    /// Interaction logic for WinSkattMainWindow.xaml
    /// </summary>
    /// 

    public partial class WinSkattMainWindow : RibbonWindow
    {

        public class GUIInitializer
        {
            public List<Tab> tabList = new List<Tab>();
            public Ribbon ribbonPanel;
            private static GUIInitializer instance;

            public class Tab
            {
                /// <summary>
                /// Copies the tab's items in their current order, so groups removed later can still
                /// be restored.
                /// </summary>
                public Tab(ActiproSoftware.Windows.Controls.Ribbon.Controls.Tab target)
                {
                    this.tab = target;
                    for (int i=0; i<this.tab.Items.Count; i++)
                        this.groupList.Add(this.tab.Items[i]);
                }

                public ActiproSoftware.Windows.Controls.Ribbon.Controls.Tab tab;
                public List<Group> groupList = new List<Group>();
            }

            public void Initialize(Ribbon target)
            {
                // Calling this again replaces the snapshot with the ribbon as it is now. Any group
                // collapsed before that call is then no longer recorded.
                for (int i=0; i<this.tabList.Count; i++)
                    this.tabList[i].groupList.Clear();
                this.tabList.Clear();
                this.ribbonPanel = target;
                for (int i=0; i<ribbonPanel.Tabs.Count; i++)
                    this.tabList.Add(new Tab(ribbonPanel.Tabs[i]));
            }

            public void CollapseGroup(ActiproSoftware.Windows.Controls.Ribbon.Controls.Group controlToCollapse) 
            {
                for (int i = 0; i < this.ribbonPanel.Tabs.Count; i++)
                {
                    ActiproSoftware.Windows.Controls.Ribbon.Controls.Tab tab = this.ribbonPanel.Tabs[i];
                    // Remove returns true only for the tab holding the group, so the search stops
                    // at the first match. A group found in no tab is ignored.
                    if (tab.Items.Remove(controlToCollapse)) 
                    {
                      return;
                    }
                }
            }
             

            public void AddTabs()
            {
                // The tabs are cleared first and re-added at the end in snapshot order.
                this.ribbonPanel.Tabs.Clear();
                for (int i=0; i<this.tabList.Count; i++)
                {
                    Tab tab = this.tabList[i];
                    // Clearing the items before re-adding keeps groups that were never collapsed
                    // from being added twice.
                    tab.tab.Items.Clear();
                    tab.tab.Visibility = Visibility.Visible;
                    for (int j=0; j<tab.groupList.Count; j++) {
                        ActiproSoftware.Windows.Controls.Ribbon.Controls.Group group = tab.groupList[j];
                        group.Visibility = Visibility.Visible;
                        tab.tab.Items.Add(group);
                        for (int k=0; k<group.Items.Count; k++)
                        {
                            // Every item in every group is made visible, so any hidden state set
                            // elsewhere is reset.
                            FrameworkElement em = group.Items[k] as FrameworkElement;
                            em.Visibility = Visibility.Visible;
                        }
                    }
                }
                for (int i=0; i<this.tabList.Count; i++)
                    this.ribbonPanel.Tabs.Add(this.tabList[i].tab);
            }
  
            /// <summary>
            /// Created on first use and shared afterwards, so the snapshot taken by Initialize is
            /// the one CollapseGroup and AddTabs use.
            /// </summary>
            public static GUIInitializer Instance
            {
                get
                {
                    if (instance == null)
                        instance = new GUIInitializer();
                    return instance;
                }
            }
        }
    }
}
