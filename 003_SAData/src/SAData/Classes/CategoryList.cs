/*
 * Describes monitoring categories of one server and stores them in an Access database through
 * AccessDatabase. A Category is built from its format, name and criticality, then filled with
 * ServerClass and Relation entries. WriteCategory inserts the category row and its classes,
 * keeping the generated IDCategory and the IDServer on the object. WriteRelations later uses both
 * to insert one Relation row per entry, looking up each parent category by name. CategoryList is a
 * serializable container for a set of categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using Ixtario.DataBase;

namespace Ixtario.Monitoring
{
  [Serializable]
  public class Category
  {
    public int IDCategory;
    public int IDServer;
    public int IDFormat;
    public int Persistent; //Критичность категории

    public String CategoryName="";
    public List<ServerClass> Classes;
    public List<Relation> Relations;
    
    [Serializable]
    public class ServerClass
    {
      public int IDСlass;
      public String ClassName = "";
      public ServerClass(int idclass, String name)
      {
        IDСlass = idclass;
        ClassName = name;
      }
    }

    [Serializable]
    public class Relation
    {
      public int IDRelation;
      public int IDParent;
      public int IDChild;
      public int Identifying;
      public String ParentCategoryName="";
      /// <summary>
      /// Only the parent's name is kept here; it is turned into an ID when the relation is written,
      /// and WriteRelations fills IDRelation.
      /// </summary>
      public Relation(String parentname, int identifying)
      {
        ParentCategoryName = parentname;
        Identifying = identifying;
      }
    }

    public Category(int idformat, String name, int persist)
    {
      IDFormat = idformat;
      CategoryName = name;
      Persistent = persist;
      Classes = new List<ServerClass>();
      Relations = new List<Relation>();
    }


    public void WriteCategory(AccessDatabase ldb, int idserver)
    {
      // Stored on the object because WriteRelations reads the IDServer field, not its own idserver
      // argument.
      IDServer = idserver;
      //Если добавляется новая категория на данном сервере, то в базу данных добавляем новую категорию
      try
      {
        // IDCategory becomes the key returned by the insert. If the insert throws, the error is
        // only logged and the classes below are still inserted with the previous IDCategory, which
        // is zero on a new object.
        IDCategory = ldb.ExecuteInsertCommand("Insert into Category(IDFormat, IDServer, CategoryName, Persistent) values (" + IDFormat + "," + IDServer + ",'" + EscapeSql(CategoryName) + "'," + Persistent + ")", "Category", "IDCategory");
      }
      catch (Exception m)
      {
        Console.WriteLine("Ошибка в WriteCategory:" + m.Message);
      }
      //Для данной категории записываем все Классы
      foreach (ServerClass sc in Classes)
      {
        try
        {
          ldb.ExecuteInsertCommand("Insert into Class(IDClass, IDCategory, ClassName) values (" + sc.IDСlass + "," + IDCategory + ",'" + EscapeSql(sc.ClassName) + "')", "Class", "IDClass");
        }
        catch (Exception m)
        {
          Console.WriteLine("Ошибка в WriteCategory:" + m.Message);
        }
      }
    }

    /// <summary>
    /// Метод записывает связи категории в базу данных
    /// </summary>
    /// <param name="ldb"></param>
    /// <param name="idserver"></param>
    public void WriteRelations(AccessDatabase ldb, int idserver)
    {
      String str;
      foreach (Relation r in Relations)
      {
          try
          {
            // The parent is found by name on this category's IDServer. WriteCategory must already
            // have run for this category, to set IDServer and IDCategory, and for the parent, or
            // the lookup finds no row.
            str = "Insert into Relation(IDChild, IDParent, Identifying)  values (" + IDCategory + "," + GetCategoryID(ldb, IDServer, r.ParentCategoryName) + ", " + r.Identifying + ")";
            r.IDRelation = ldb.ExecuteInsertCommand(str, "Relation", "IDRelation");
          }
          catch (Exception m)
          {
            Console.WriteLine("Ошибка в WriteRelations:" + m.Message);
          }
      }
    }


    /// <summary>
    /// Метод, возвращающий ID категории по ее имени
    /// </summary>
    /// <returns></returns>
    public int GetCategoryID(AccessDatabase ldb, int idserver, String name)
    { 
      // EscapeSql doubles quotes, so a name like it's becomes it''s inside the literal.
      return ldb.SelectScalarValue("Select IDCategory from Category where IDServer="+idserver+" and CategoryName='"+EscapeSql(name)+"'");
    }

    private void AddClasses(AccessDatabase mdb, String classlist)
    {
      // classlist goes into IN(...) unchanged, so it must already be a comma-separated ID list
      // such as 3,7,12. Each returned mClass row becomes one ServerClass named by its
      // ClassCaption.
      DataTable mClassTable = mdb.SelectTableQuery("Select * from mClass where IDClass in(" + classlist + ")");
      foreach (DataRow r in mClassTable.Rows)
      {
        Classes.Add(new ServerClass((int)r["IDClass"], r["ClassCaption"].ToString()));
      }
    }

    private static String EscapeSql(String value)
    {
      return value == null ? "" : value.Replace("'", "''");
    }
  }

  [Serializable]
  public class CategoryList
  {
    public List<Category> CatList;
    public CategoryList()
    {
      CatList = new List<Category>();
    }
  }
}
