/*
 * Holds one position in the metadata tree: abstract class, instance class, instance and member ids
 * with their captions, plus a parent link, an edit mode and SQL text. The constructors copy the
 * outer levels from a parent or template context and fill in the level being added, so a chain of
 * contexts is built from the top down. GetNodeName turns the ids into a comma-separated key. The
 * nested DatabaseCommand collects member values and renders an Execute call to an Insert, Update
 * or Delete stored procedure.
 */
using static Ixtario.MetaData.Metadata;
using System;
using System.Linq;

namespace Ixtario.MetaData
{
    public class Context
    {
        
        public int AbsClsID;
        public int InsClsID;
        public int InsID;
        public int MbrID;
        public Context Parent;
        public Context ParentOld;
        /// <summary>
        /// Update by default. Only the seven-argument constructor sets Create, and the copy
        /// constructor takes the mode from its argument.
        /// </summary>
        public EditMode Mode = EditMode.Update;
        public DatabaseCommand cmd;
        public string AbsClsCap = "";
        public string AbsClsName = "";
        public string InsClsCap = "";
        public string InsCap = "";
        public string MbrName = "";
        public string Sql = "";

        public Context() { }
        /// <summary>
        /// Copies ids, captions and Sql, and shares the same Parent reference rather than cloning
        /// it. ParentOld and cmd are not copied, and Mode comes from the argument instead of from
        /// example.
        /// </summary>
        public Context(Context example, EditMode mode = EditMode.Update)
        {
            AbsClsID = example.AbsClsID;
            AbsClsCap = example.AbsClsCap;
            AbsClsName = example.AbsClsName;
            InsClsID = example.InsClsID;
            InsClsCap = example.InsClsCap;
            InsID = example.InsID;
            InsCap = example.InsCap;
            MbrID = example.MbrID;
            MbrName = example.MbrName;
            Sql = example.Sql;
            Mode = mode;
            Parent = example.Parent;
        }
        /// <summary>
        /// Abstract-class level. The instance-class and instance fields keep their defaults, 0 and
        /// "".
        /// </summary>
        public Context(Context parent, int absclsid, string absclscap, string absclsname, int mbrid, string mbrname, string sql)
        {
            Parent = parent;
            AbsClsID = absclsid;
            AbsClsCap = absclscap;
            AbsClsName = absclsname;
            MbrID = mbrid;
            MbrName = mbrname;
            Sql = sql;
        }
        /// <summary>
        /// Instance level. With a non-null parent it inherits the abstract class and member ids and
        /// captions. With a null parent those stay 0 and "", and GetNodeName then ends in "0".
        /// </summary>
        public Context(Context parent, int insclsid, string insclscap, int insid, string inscap)
        {
            Parent = parent;
            if (parent != null)
            {
                AbsClsID = parent.AbsClsID;
                AbsClsCap = parent.AbsClsCap;
                AbsClsName = parent.AbsClsName;
            }
            InsClsID = insclsid;
            InsClsCap = insclscap;
            InsID = insid;
            InsCap = inscap;
            if(parent != null)
            {
                MbrID = parent.MbrID;
                MbrName = parent.MbrName;
            }
        }
        /// <summary>
        /// Member level. Class and instance data come from instance, but Parent and Sql are not
        /// copied, and Mode stays at its default, Update.
        /// </summary>
        public Context(Context instance, int mbrid, string mbrname)
        {
            AbsClsID = instance.AbsClsID;
            AbsClsCap = instance.AbsClsCap;
            AbsClsName = instance.AbsClsName;
            InsClsID = instance.InsClsID;
            InsClsCap = instance.InsClsCap;
            InsID = instance.InsID;
            InsCap = instance.InsCap;
            MbrID = mbrid;
            MbrName = mbrname;
        }
        /// <summary>
        /// Builds a context for a new record. InsID stays 0 and Parent stays null.
        /// </summary>
        public Context(int absclsid, string absclscap, string absclsname,
            int insclsid, string insclscap, int mbrid, string mbrname)
        {
            AbsClsID = absclsid;
            AbsClsCap = absclscap;
            AbsClsName = absclsname;
            InsClsID = insclsid;
            InsClsCap = insclscap;
            MbrID = mbrid;
            MbrName = mbrname;
            Mode = EditMode.Create;
        }
        /// <summary>
        /// Example: with AbsClsID 5, InsID 12 and Parent.InsID 3 it gives "5, 12, 3". A group node
        /// gives "5, 0, 3", and a null Parent gives "5, 12, 0".
        /// </summary>
        public string GetNodeName(bool GroupNode = false)
        {
            string text = "";
            text = AbsClsID.ToString() + ", ";
            if (!GroupNode)
            {
                text = text + this.InsID + ", ";
            }
            else
            {
                text = text + "0" + ", ";
            }
            if (Parent == null)
            {
                text = text + "0";
            }
            else
            {
                text = text + Parent.InsID.ToString();
            }
            return text;
        }
        //command for update database
        public class DatabaseCommand
        {
            private string classname = "";
            private Parametr[] parametrs;
            public int Result = -1;
            /// <summary>
            /// Creates one parameter per member content, in MemContents order, with empty values.
            /// Until NewValue fills a value, that member is left out of the command text.
            /// </summary>
            public DatabaseCommand(ClassData cd)
            {
                classname = cd.ClassName;
                
                parametrs = new Parametr[cd.MemContents.Count];
                for (int i = 0; i < cd.MemContents.Count; i++)
                {
                    //выбираем все мембера
                    parametrs[i] = new Parametr(cd.MemContents[i].MyMember.MemberName);
                }

            }
            /// <summary>
            /// Matches names after trimming both sides and sets only the first match. A name that
            /// matches nothing is ignored. The value goes into the command text verbatim, so string
            /// values must already carry their SQL quotes.
            /// </summary>
            public void NewValue(string MemberName, string value)
            {
                for (int i = 0; i < parametrs.Count(); i++)
                {
                    if (parametrs[i].Name.Trim() == MemberName.Trim())
                    {
                        parametrs[i].Value = value;
                        return;
                    }
                }
            }
            public string GetCommandText(int mode)
            {
                string c = "";
                string p = "";
                switch (mode)
                {
                    case 1:
                        c = "Declare @res int; Execute @res =[dbo].[Insert" + classname + "]";
                        break;
                    case 2:
                        c = "Declare @res int; Execute @res =[dbo].[Update" + classname + "]";
                        break;
                    case 3:
                        c = "Declare @res int; Execute @res =[dbo].[Delete" + classname + "]";
                        break;
                }
                for (int i = 0; i < parametrs.Count(); i++)
                {
                    if (parametrs[i].Value.Trim().Length > 0)
                    {
                        if (p.Length > 0) p = p + ", ";
                        p = p + "@" + parametrs[i].Name + " = " + parametrs[i].Value;
                    }
                }
                return c + " " + p + "; Select @res";
            }
            private class Parametr
            {
                public string Name = "";
                public string Value = "";
                public Parametr(string name) 
                {
                    Name = name;
                }
            }
        }//class DatabaseCommand

        /// <summary>
        /// The values 1 to 3 are the mode numbers that GetCommandText expects. Aliases share these
        /// values, so a switch on one alias also matches the others.
        /// </summary>
        public enum EditMode
        {
            Create = 1,
            Update = 2,
            Delete = 3,
            // имена DBEditor
            Insert = Create,
            // имена DBExplorer: новый экземпляр, изменение (и связи), удаление
            ENTIRETY = Create,
            CONNECTION = Update,
            DELETION = Delete
        }
    }
}
