/*
 * Loads a class and all its descendants from mClass into one flat list, with member contents built
 * for each, and finds a class in that list by id. The list is in depth-first pre-order: root,
 * first child, that child's children, then the next child.
 */
using Ixtario.DataBase;
using static Ixtario.MetaData.Metadata;
using System.Collections.Generic;
using System.Linq;

namespace Ixtario.MetaData
{
    public class ClassHyerarchy
    {
        public List<ClassData> Classes; //класс вместе с потомками
        public int RootClass;//идентификатор исследуемого класса
        public int ViewLevel;//уровень метаданных
        public ClassHyerarchy(int idclass, int level, AccessDatabase db)
        {
            //вытаскивает все, что заполнено для данного класса с потомками
            RootClass = idclass;
            ViewLevel = level;
            Classes = new List<ClassData>();
            // The root comes from ClassData.FindInstance, while descendants are constructed
            // directly with new ClassData.
            Classes.Add(ClassData.FindInstance(RootClass, null, false));
            Classes[Classes.Count - 1].CreateMemContentsList();

            ClassChildren(idclass, Classes[Classes.Count - 1], ViewLevel, db);

        }
        /// <summary>
        /// Дети класса с определенным уровнем метаданных
        /// </summary>
        private void ClassChildren(int idclass, ClassData parent,
            int level, AccessDatabase db)
        {
            // Recurses once for each row whose IDParent is idclass, so the descent stops at
            // classes that have no children.
            System.Data.DataTable nodesTable = db.SelectTableQuery("Select * from [mClass] where IDParent=" + idclass.ToString());
            foreach (System.Data.DataRow rw in nodesTable.Rows)
            {
                Classes.Add(new ClassData((int)rw["IDClass"], false));
                Classes[Classes.Count - 1].CreateMemContentsList();
                ClassChildren((int)rw["IDClass"], Classes[Classes.Count - 1], level, db);
            }
        }
        /// <summary>
        /// Linear scan that returns the first class with a matching id, or null if there is none.
        /// </summary>
        public ClassData FindClass(int idclass)
        {
            foreach (ClassData cl in Classes)
            {
                if (cl.IDClass == idclass)
                {
                    return cl;
                }
            }
            return null;
        }
    }
}
