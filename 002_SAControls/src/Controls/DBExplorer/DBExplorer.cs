/*
 * Lets the user pick a class from a drop-down class tree, then shows its instances, and the
 * instances related to them, in a second tree. Class and member metadata come from the Access
 * database (LDB), and instance rows come from SQL Server (SDB). SetControl must run first: it
 * stores both handles and fills the class tree. Picking a class sets AbstractContext and fills ITV
 * through CreateInstanceTree. Each ITV node carries a MetaData.Context in Tag and a Name from
 * GetNodeName, and EditTree uses that Name to find nodes when outside edits must be shown. Clicks
 * raise InstanceSelectedEvent and can expand a relation node on demand; a right click builds a
 * menu whose clicks raise ContextMenuClickEvent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Ixtario.Controls.DBExplorer
{
    public partial class DBExplorer : UserControl
    {
        /// <summary>
        /// Handler for InstanceSelectedEvent; it receives a Context built from the clicked node's
        /// Context in CONNECTION mode.
        /// </summary>
        public delegate void InstanceSelectedHandler(Ixtario.MetaData.Context e);

        /// <summary>
        /// Used for instance data: the tree queries, captions and the ParentList lookup for the
        /// context menu.
        /// </summary>
        private DataBase.SqlServerDatabase SDB = null;
        /// <summary>
        /// Used for metadata queries on mClass, mMember, mContent, mBound, mTable and mField.
        /// </summary>
        private DataBase.AccessDatabase LDB = null;
        private MetaData.Metadata.ClassData RootClass = null;
        /// <summary>
        /// Context of the last clicked ITV node, compared on the next click to decide whether to
        /// raise InstanceSelectedEvent.
        /// </summary>
        private MetaData.Context CurrentContext = null;
        /// <summary>
        /// Root context of the selected class; EditTree reads its AbsClsID, so a class must be
        /// selected before EditTree is called.
        /// </summary>
        private MetaData.Context AbstractContext = null;
        
        /// <summary>
        /// Raised without a null check, so a handler must be attached before a class is selected or
        /// a node is clicked.
        /// </summary>
        public event InstanceSelectedHandler InstanceSelectedEvent;

        public delegate void ContextMenuClickHandler(MetaData.Context e);
        public event ContextMenuClickHandler ContextMenuClickEvent;

        public DBExplorer()
        {
            InitializeComponent();
            // Makes the class tree the drop-down content of TreeBox.
            TreeBox.ContentControl = СTV;
        }        

        /// <summary>
        /// Shows a change made elsewhere to one instance in ITV, chosen by context.Mode; needs
        /// SetControl and a selected class first.
        /// </summary>
        public void EditTree(MetaData.Context context)
        {
            TreeNode cn;
            TreeNode fcn = null;
            TreeNode bcn = null;

            // Supplies the table, key, type and caption expressions of the instance's class, used
            // both for full queries and for the "and key = id" constraints.
            MetaData.RequiredClassFields rcf = new MetaData.RequiredClassFields(LDB, context.InsClsID, "");

            switch (context.Mode)
            {
                // Finds the node named by GetNodeName(true). If it is missing, the instance is
                // added at the top level, but only when it belongs to the selected class.
                case MetaData.Context.EditMode.ENTIRETY:
                    bcn = FindNode(ITV, context.GetNodeName(true));
                    if (bcn == null)
                    {
                        if (AbstractContext.AbsClsID == context.AbsClsID)
                        {
                            MetaData.Context NewContext = new MetaData.Context(context, MetaData.Context.EditMode.CONNECTION);
                            // Same columns as the class query in СTV_AfterSelect (key, type,
                            // caption, ParentList) but narrowed to one row; for InsID 42 it ends
                            // in "where <key> = 42".
                            NewContext.Sql = " Select " + rcf.Key + "," + rcf.Type + "," + rcf.Caption + ", [mClass].ParentList  from "
                                + rcf.Table + " left join [mClass] on " + rcf.Type + "=[mClass].IDClass  where "
                                + rcf.Key + " = " + context.InsID;
                            CreateInstanceTree(NewContext);
                        }
                    }
                    else
                    {
                        // Only black relation nodes are filled from data; gray ones never get
                        // instance children.
                        if (bcn.ForeColor == Color.Black)
                            CreateInstanceTree((MetaData.Context)bcn.Tag, bcn, false, " and " + rcf.Key + " = " + context.InsID);
                    }

                    fcn = FindNode(ITV, context.GetNodeName(false));
                    if (fcn != null) ITV.SelectedNode = fcn;
                    break;

                case MetaData.Context.EditMode.CONNECTION:
                    // A changed parent means a move. Keys are AbsClsID, InsID and parent InsID
                    // joined by ", ". Moving instance 42 of class 5 from parent 7 to 9 removes "5,
                    // 42, 7" and loads the row under "5, 0, 9".
                    if (context.Parent != null && context.ParentOld != null)
                        if (context.Parent.InsID != context.ParentOld.InsID)
                        {
                            cn = FindNode(ITV, context.AbsClsID + ", " + context.InsID + ", " + context.ParentOld.InsID);                            
                            if(cn != null) cn.Remove();
                            
                            bcn = FindNode(ITV, context.AbsClsID + ", 0, " + context.Parent.InsID);
                            // If the node under the new parent is not in the tree, the instance
                            // just leaves the view.
                            if (bcn == null) break;

                            CreateInstanceTree((MetaData.Context)bcn.Tag, bcn, false, " and " + rcf.Key + " = " + context.InsID);

                            fcn = FindNode(ITV, context.GetNodeName(false));
                            if (fcn != null) ITV.SelectedNode = fcn;   
                            break;
                        }

                    // Parent unchanged: only the caption is read again from SDB and the node is
                    // selected.
                    fcn = FindNode(ITV, context.GetNodeName(false));
                    if (fcn != null)
                    {
                        fcn.Text = SDB.SelectStringValue("Select " + rcf.Caption + " from " + rcf.Table + " where " + rcf.Key + "=" + context.InsID);
                        ITV.SelectedNode = fcn;
                    }
                    break;

                case MetaData.Context.EditMode.DELETION:
                    fcn = FindNode(ITV, context.GetNodeName(false));
                    if (fcn != null) fcn.Remove();
                    break;
            }
        }

        /// <summary>
        /// TreeNodeCollection.Find searches every level by Name without regard to case; the loop
        /// keeps only a node whose Name matches exactly. Returns null if there is none.
        /// </summary>
        private TreeNode FindNode(TreeView tv, string key)
        {
            foreach (TreeNode tn in tv.Nodes.Find(key, true))
                if (tn.Name == key) return tn;     
            return null;
        }

        /// <summary>
        /// Entry point: stores both databases, resets CurrentContext to an empty context and builds
        /// the class tree from the roots.
        /// </summary>
        public void SetControl(DataBase.SqlServerDatabase sdb, DataBase.AccessDatabase ldb)
        {
            SDB = sdb;
            LDB = ldb;
            CurrentContext = new MetaData.Context(null, 0,"","",0,"", "");

            CreateClassesTree(null, 0);

            // Sizes the drop-down to the box width and class tree height; TreeBox_Enter later uses
            // ITV's height.
            TreeBox.DropDown.Width = TreeBox.Width;
            TreeBox.DropDown.Height = СTV.Height;  
        }
                
        /// <summary>
        /// Fills the class tree recursively. A parentclass of 0 selects rows with IsRoot=1; any
        /// other value selects its children by IDParent. Recursion stops at classes with no
        /// children.
        /// </summary>
        private void CreateClassesTree(TreeNode parentnode, int parentclass)
        {            
            string str = "IDParent=" + parentclass;
            if (parentclass == 0) str = "IsRoot=1";
            
            DataTable tmp_dt = LDB.SelectTableQuery("Select * from mClass where " + str + " order by IDClass");
            
            foreach (DataRow tmp_row in tmp_dt.Rows)
            {                
                TreeNode tn = new TreeNode((tmp_row["ClassCaption"]).ToString());
                // The class id is kept in Name; СTV_AfterSelect parses it back.
                tn.Name = tmp_row["IDClass"].ToString();
                // Classes with ClassType above 1 show in blue, matching the colour rule in
                // СTV_AfterSelect.
                if ((int)tmp_row["ClassType"] > 1) tn.ForeColor = Color.Blue;

                // Level is decided by parentclass, so parentnode may be null only for the root
                // call.
                if (parentclass != 0) { parentnode.Nodes.Add(tn); }
                else { СTV.Nodes.Add(tn); }

                CreateClassesTree(tn, (int)tmp_row["IDClass"]);
            }
        }

        private void СTV_AfterSelect(object sender, TreeViewEventArgs e)
        {
            int tmp_classid = 0;
            // A Name that doesn't parse leaves the class id at 0.
            int.TryParse(e.Node.Name.ToString(), out tmp_classid);
            RootClass = new MetaData.Metadata.ClassData(tmp_classid,false);
            
            TreeBox.Text = e.Node.Text;
            if (RootClass.ClassType < 2) { TreeBox.ForeColor = Color.Black; }
            else { TreeBox.ForeColor = Color.Blue; }
            TreeBox.DropDown.Hide();

            MetaData.RequiredClassFields rcf = new MetaData.RequiredClassFields(LDB, tmp_classid, "");

            // Its SQL selects key, type, caption and ParentList for every instance whose type is
            // the chosen class or one returned by GetClassChildren& for it. CreateInstanceTree
            // reads these columns by position.
            AbstractContext = new MetaData.Context(null, RootClass.IDClass, RootClass.ClassCaption, RootClass.ClassName, 0, "" ,
                                        " Select " + rcf.Key + "," + rcf.Type + "," + rcf.Caption  + ", [mClass].ParentList from "
                                        + rcf.Table + " left join [mClass] on " + rcf.Type + "=[mClass].IDClass where " + rcf.Type + 
                                        " in (Select IDClass from [GetClassChildren&](" + tmp_classid + "))");

            AbstractContext.Parent = null;

            // ITV is cleared before a new class's instances are loaded.
            ITV.Nodes.Clear();
            CreateInstanceTree(AbstractContext);            
            
            InstanceSelectedEvent(new MetaData.Context(AbstractContext, MetaData.Context.EditMode.CONNECTION));
        }

        /// <summary>
        /// Runs parent.Sql plus constraint on SDB and adds one node per row under parentnode, or at
        /// the top level when it is null. Columns are read by position: 0 instance id, 1 type class
        /// id, 2 caption, 3 ParentList. For each instance it then adds one relation node per
        /// related class; relation nodes are filled now only when fullcreating is set.
        /// </summary>
        private void CreateInstanceTree
            (MetaData.Context parent, TreeNode parentnode = null, bool fullcreating = false, string constraint = "")
        {
            DataTable InstanceTable = SDB.SelectTableQuery(parent.Sql + constraint);

            foreach (DataRow InstanceRow in InstanceTable.Rows)
            {
                TreeNode tn = new TreeNode((InstanceRow[2]).ToString());
                MetaData.Context new_parent =
                    new MetaData.Context(parent, (int)InstanceRow[1], "", (int)InstanceRow[0], (InstanceRow[2]).ToString());
                // Each new instance gets a Parent built from the caller's parent context, when
                // there is one.
                if(parent.Parent != null) new_parent.Parent = new MetaData.Context(parent.Parent, MetaData.Context.EditMode.CONNECTION);
                tn.Name = new_parent.GetNodeName(false);
                tn.Tag = new_parent;
                tn.ForeColor = Color.DarkBlue;

                if(parentnode == null) { ITV.Nodes.Add(tn); }
                else { parentnode.Nodes.Add(tn); }

                // Finds reference members (MemberType 2, Relation above -1) of other classes whose
                // Reference is the instance's type or a class in its ParentList, along with the
                // member's link table and field and that table's key field (FieldType 0).
                DataTable dt = LDB.SelectTableQuery("Select Distinct mMember.Relation, mMember.IDMember, mMember.MemberName, mTable.TableName, mField.FieldName,  PKTable.FieldName as PKField "
                                            + "from (((mMember left join mClass on mClass.IDClass=mMember.IDClass) "
                                            + "left join mField on mMember.IDField=mField.IDField) "
                                            + "left join mTable on mField.IDTable=mTable.IDTable) "
                                            + "left join mField as PKTable on (mTable.IDTable=PKTable.IDTable and PKTable.FieldType=0) "
                                            + "where mMember.MemberType=2 and mMember.IDClass<>" + InstanceRow["IDClass"].ToString().Trim() + " "
                                            + "and mMember.Relation>-1 and mMember.Reference in(" + InstanceRow[1].ToString().Trim() + ", "
                                            + InstanceRow[3].ToString().Trim() + ") order by mMember.IDMember ");

                foreach (DataRow drx in dt.Rows)
                {
                    // For each member, finds the entity classes its content allows: restriction
                    // rows matching the instance's type or ParentList, or rows with no
                    // restriction.
                    DataTable dt2 = LDB.SelectTableQuery("Select Distinct EntityClass.IDClass, EntityClass.ClassCaption, EntityClass.ClassName, EntityClass.ParentList,EntityClass.ChildrenList from "
                                + "((mContent left join mClass on mClass.IDClass=mContent.IDClass) left join mClass as EntityClass on EntityClass.IDClass=mClass.IDEntity) "
                                + "left join mBound  on mBound.IDContent=mContent.IDContent where mContent.IDMember=" + (int)drx["IDMember"]
                                + " and (mBound.Restriction in(" + InstanceRow[1].ToString().Trim() + ", "
                                + InstanceRow[3].ToString().Trim() + ") or IsNull(mBound.Restriction)=True) and IsNull(EntityClass.IDClass)=False");

                    foreach (DataRow dru in dt2.Rows)
                    {
                        MetaData.Context new_context = new MetaData.Context(new_parent, (int)dru["IDClass"], (dru["ClassCaption"]).ToString().Trim(),
                                    (dru["ClassName"]).ToString().Trim(), (int)drx["IDMember"], (drx["MemberName"]).ToString().Trim(), "");
                        new_context.Parent = new MetaData.Context(new_parent, MetaData.Context.EditMode.CONNECTION);

                        MetaData.RequiredClassFields rcf = new MetaData.RequiredClassFields(LDB, (int)dru["IDClass"], (dru["ParentList"]).ToString());

                        // When the link table differs from the class table, the link table is
                        // joined to the class table on its key. Either way the rows are filtered
                        // by link field = this instance's id and by type in the class plus its
                        // ChildrenList.
                        if (drx["TableName"].ToString().Trim() != rcf.Table)
                        {                                                        
                            new_context.Sql = "Select [" + drx["TableName"].ToString().Trim() + "]." + drx["PKField"].ToString().Trim() + ", "
                                            + rcf.Type + ", " + rcf.Caption + ", [mClass].ParentList  from ([" + drx["TableName"].ToString().Trim() +
                                            "] left join [" + rcf.Table + "] on [" + drx["TableName"].ToString().Trim() + "]." +
                                            drx["PKField"].ToString().Trim() + " = " + rcf.Key + ")  left join [mClass] on " + rcf.Type +
                                            " = [mClass].IDClass  where " + "[" + drx["TableName"].ToString().Trim() + "]." +
                                            drx["FieldName"].ToString().Trim() + " = " + (int)InstanceRow[0] + " and "
                                            + rcf.Type + " in(" + dru["IDClass"].ToString().Trim() + ", "
                                            + dru["ChildrenList"].ToString().Trim() + ")";
                        }
                        else
                        {
                            new_context.Sql = "Select [" + drx["TableName"].ToString().Trim() + "]."
                                            + drx["PKField"].ToString().Trim() + ", "
                                            + rcf.Type + ", " + rcf.Caption + ", [mClass].ParentList  from ["
                                            + drx["TableName"].ToString().Trim() + "] left join [mClass] on "
                                            + rcf.Type + " = [mClass].IDClass  where ["
                                            + drx["TableName"].ToString().Trim() + "]."
                                            + drx["FieldName"].ToString().Trim() + " = " + (int)InstanceRow[0] + " and "
                                            + rcf.Type + " in(" + dru["IDClass"].ToString().Trim() + ", "
                                            + dru["ChildrenList"].ToString().Trim() + ")";
                        }

                        TreeNode tn3 = new TreeNode((dru["ClassCaption"]).ToString().Trim());
                        tn3.Name = new_context.GetNodeName(false);
                        tn3.Tag = new_context;                        
                        
                        // Relation below 1 gives a gray node that stays empty. Black nodes are
                        // filled on click or by EditTree.
                        if ((int)drx["Relation"] < 1) {tn3.ForeColor = Color.Gray;}
                        else {tn3.ForeColor = Color.Black;}
                        
                        tn.Nodes.Add(tn3);
                        if(fullcreating) CreateInstanceTree(new MetaData.Context(new_context, MetaData.Context.EditMode.CONNECTION), tn3);
                    }
                }
            }
            // Appends the child count, so a node "Orders" that got 3 children reads "Orders(3)".
            if (parentnode != null) parentnode.Text = parentnode.Text + "(" + parentnode.Nodes.Count + ")";
        }

        private void ITV_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selects the node for every mouse button, right clicks included.
            ITV.SelectedNode = e.Node;            
            
            MetaData.Context context = (MetaData.Context)e.Node.Tag;
            // The event fires only when the class, instance or parent instance differs from the
            // last click.
            if (CurrentContext.AbsClsID != context.AbsClsID || CurrentContext.InsID != context.InsID || CurrentContext.Parent.InsID != context.Parent.InsID)
            {
                InstanceSelectedEvent(new MetaData.Context(context, MetaData.Context.EditMode.CONNECTION));
                // A black relation node (InsID 0) with no children is filled the first time it is
                // clicked.
                if (e.Node.ForeColor == Color.Black)
                    if (e.Node.Nodes.Count == 0 && context.InsID == 0) CreateInstanceTree(new MetaData.Context(context, MetaData.Context.EditMode.CONNECTION), e.Node);
            }

            // Updated on every click, whether or not the event fired.
            CurrentContext = new MetaData.Context(context, MetaData.Context.EditMode.CONNECTION);
            if(e.Button == MouseButtons.Right) CreateContextMenu(new MetaData.Context(CurrentContext, MetaData.Context.EditMode.CONNECTION), e.Location);
        }

        /// <summary>
        /// Rebuilds the menu for each right click. A context with no instance class gets no menu.
        /// Items are the MemberType 5 members defined for any class in the instance class's
        /// ParentList.
        /// </summary>
        private void CreateContextMenu(MetaData.Context cc, Point p)
        {            
            ConMenu.Items.Clear();
            if (cc.InsClsID == 0) return;

            string allclasslist = SDB.SelectStringValue("Select mClass.ParentList from mClass where IDClass="+cc.InsClsID);
            DataTable dt3 = LDB.SelectTableQuery("Select [mMember].* from [mMember] left join [mContent] on [mMember].IDMember=[mContent].IDMember where [mMember].MemberType=5 and [mContent].IDClass in(" + allclasslist + ")");
            foreach (DataRow drd in dt3.Rows)
            {
                ConMenu.Items.Add(drd["MemberCaption"].ToString());
                // Item Name holds the member id, and Tag holds the context passed on when the item
                // is clicked.
                ConMenu.Items[ConMenu.Items.Count - 1].Name = drd["IDMember"].ToString();
                ConMenu.Items[ConMenu.Items.Count - 1].Tag = cc;
            }
 
            // p is in ITV client coordinates, as given by the mouse event.
            ConMenu.Show(ITV, p);
        }

        private void ConMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only the Tag context is passed; the member id stays in the item's Name.
            if (ContextMenuClickEvent != null) ContextMenuClickEvent((MetaData.Context)e.ClickedItem.Tag);
        }

        private void TreeBox_Enter(object sender, EventArgs e)
        {
            // Resizes the drop-down each time the box gets focus, so it follows the current
            // control size.
            TreeBox.DropDown.Width = TreeBox.Width;
            TreeBox.DropDown.Height = ITV.Height;
        }
    }
}
