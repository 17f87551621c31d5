/*
 * Stores monitored objects and their events in an Access database through AccessDatabase. An
 * Object carries the identifiers sent by a server plus a caption, status, HTML text and binary
 * data. WriteObject resolves its category and database ID, inserts or updates the [Object] row,
 * writes Data and Html through a parameterized update and adds its commands. WriteEvent inserts a
 * new [Event] row on each call. WriteLink ties an already written object to its parent through
 * [Link], choosing the relation from the two objects' categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Monitoring
{
  [Serializable]
  public class Object
  {
    public int IDObject;
    public int IDInstance;
    public int IDServer;
    public int IDClass;
    public int IDCategory;
    public String Caption = "";
    public int Status;
    public DateTime StatusTime;
    public String Html;
    public byte[] Data;

    public List<Command> Commands;

    [Serializable]
    public class Command
    {
      public int IDCommand;
      public String CommandName = "";
      public Command(int _id, String _commandname)
      {
        IDCommand = _id;
        CommandName = _commandname;
      }
    }

    /// <summary>
    /// Only identity, caption, status, time and payload are set here; IDServer, IDCategory and
    /// IDObject are filled by the write methods.
    /// </summary>
    public Object(int _idinstance, int _idclass, String _caption, DateTime _statustime, int _status = 0, String _html = "", byte[] _data = null)
    {
      IDInstance = _idinstance;
      IDClass = _idclass;
      Caption = _caption;
      Status = _status;
      StatusTime = _statustime;
      Html = _html;
      Data = _data;
      Commands = new List<Command>();
    }

    public void WriteObject(AccessDatabase ldb, int idserver)
    {
      // Set before the lookups below, because they filter on the IDServer field rather than on the
      // idserver argument.
      IDServer = idserver;
      //Определяем категорию принадлежности объекта
      IDCategory = GetCategoryID(ldb, IDClass);

      //получаем ID нашего объекта из базы данных
      IDObject = GetObjectID(ldb, IDInstance, IDClass);
      // -1 from the lookup is taken as no row for this server, instance and class.
      if (IDObject == -1)
      {
        try
        {
          // This second check uses server and instance only, so a row with the same instance but
          // another class is reused instead of a new one being inserted.
          using (DataTable objTable = ldb.SelectTableQuery("SELECT IDObject FROM [Object] WHERE IDServer=" + idserver + " AND IDInstance=" + IDInstance + ";"))
          {
            if (objTable.Rows.Count == 0)
            {
              // StatusTime is concatenated with DateTime's default ToString, so its text follows
              // the current culture's format.
              IDObject = ldb.ExecuteInsertCommand("Insert into [Object] (IDServer, IDInstance, IDClass, IDCategory, Status, StatusTime, Caption)  values(" +
                                                                     idserver + ","
                                                                     + IDInstance + ","
                                                                     + IDClass + ","
                                                                     + IDCategory + ","
                                                                     + Status + ",'"
                                                                     + StatusTime + "','"
                                                                     + EscapeSql(Caption) + "')",
                                                                     "[Object]", "IDObject");
            }
            else
            {
              // Convert.ToInt32 accepts whatever numeric type the column comes back as.
              IDObject = Convert.ToInt32(objTable.Rows[0]["IDObject"]);
            }
          }
        }
        catch (Exception m)
        {
          Console.WriteLine("Ошибка в WriteObject:" + m.Message);
        }
      }
      else
      {
        try
        {
          ldb.ExecuteUpdateCommand("Update [Object] set IDServer=" + idserver
                                                    + ", IDInstance=" + IDInstance
                                                    + ", IDClass=" + IDClass
                                                    + ", IDCategory=" + IDCategory
                                                    + ", Status=" + Status
                                                    + ", StatusTime='" + StatusTime
                                                    + "', Caption='" + EscapeSql(Caption)
                                                    + "' where IDObject=" + IDObject);
        }
        catch (Exception m)
        {
          Console.WriteLine("Ошибка в WriteObject:" + m.Message);
        }
      }
      // Data and Html go as parameters rather than text, so binary bytes and arbitrary HTML need
      // no escaping. OleDb matches parameters by position, not name, so they must be added in the
      // order @Data and @Html appear in the command.
      OleDbCommand DataLob = ldb.DBConnection.CreateCommand();

      DataLob.CommandText = "Update [Object] set Data = @Data, Html = @Html where IDObject=" + IDObject;

      OleDbParameter myparmx = new OleDbParameter();
      myparmx.Value = Data;
      myparmx.ParameterName = "@Data";
      DataLob.Parameters.Add(myparmx);
      OleDbParameter myparm = new OleDbParameter();
      myparm.Value = Html;
      myparm.ParameterName = "@Html";
      DataLob.Parameters.Add(myparm);
      try
      {
        DataLob.ExecuteNonQuery();
      }
      catch (Exception m)
      {
        Console.WriteLine("Ошибка в WriteObject:" + m.Message);
      }

      //записываем возможные команды объекта
      foreach (Command com in Commands)
      {
        try
        {
          ldb.ExecuteInsertCommand("Insert into Command(IDObject, IDCommand, CommandName)  values(" + IDObject + "," + com.IDCommand + ",'" + EscapeSql(com.CommandName) + "')", "[Command]", "IDCommand");
        }
        catch (Exception m)
        {
          Console.WriteLine("Ошибка в WriteObject:" + m.Message);
        }
      }
    }

    public int WriteEvent(AccessDatabase ldb, int idserver)
    {
      //Определяем категорию принадлежности объекта
      IDServer = idserver;
      IDCategory = GetCategoryID(ldb, IDClass);

      //получаем ID нашего объекта из базы данных
      IDObject = GetObjectID(ldb, IDInstance, IDClass);

      try
      {
        // This overwrites the ID from GetObjectID above. From here on IDObject holds the new
        // IDEvent, which the blob update and the return value use. EventTime comes from the
        // database's Now.
        IDObject = ldb.ExecuteInsertCommand("Insert into [Event] (IDServer, IDInstance, IDClass, IDCategory, Status, StatusTime, Caption, EventTime)  values(" +
                                                                   idserver + ","
                                                                   + IDInstance + ","
                                                                   + IDClass + ","
                                                                   + IDCategory + ","
                                                                   + Status + ",'"
                                                                   + StatusTime + "','"
                                                                   + EscapeSql(Caption) + "', Now)",
                                                                   "[Event]", "IDEvent");
      }
      catch (Exception m)
      {
        Console.WriteLine("Ошибка в WriteEvent:" + m.Message);
        // 0 signals that no event row was written. A failure in the blob update below is only
        // logged, and the event ID is still returned.
        return 0;
      }
      OleDbCommand DataLob = ldb.DBConnection.CreateCommand();

      DataLob.CommandText = "Update [Event] set Data = @Data, Html=@Html where IDEvent=" + IDObject;

      OleDbParameter myparmx = new OleDbParameter();
      myparmx.Value = Data;
      myparmx.ParameterName = "@Data";
      DataLob.Parameters.Add(myparmx);

      OleDbParameter myparm = new OleDbParameter();
      myparm.Value = Html;
      myparm.ParameterName = "@Html";
      DataLob.Parameters.Add(myparm);

      try
      {
        DataLob.ExecuteNonQuery();
      }
      catch (Exception m)
      {
        Console.WriteLine("Ошибка в WriteEvent:" + m.Message);
      }
      return IDObject;
    }
    /// <summary>
    /// Метод, добавляющий объект в таблицу [Link] базы данных
    /// </summary>
    /// <param name="ldb"></param>
    /// <param name="parent"></param>
    public bool WriteLink(AccessDatabase ldb, Object parent)
    {
      // The parent is looked up with this object's IDServer, so it must already be written on the
      // same server. This object's IDObject must also be set, for example by WriteObject.
      int ParentObjectID = GetObjectID(ldb, parent.IDInstance, parent.IDClass);
      // Any non-positive ID is treated as a parent that is not in the table, and no link is
      // written.
      if (ParentObjectID <= 0)
      {
        return false;
      }
      try
      {
      // IDRelation is the Relation row whose child is this object's category and whose parent is
      // the parent object's category.
      ldb.ExecuteInsertCommand("Insert into [Link](IDChild, IDParent, IDRelation)  values(" + IDObject + "," + ParentObjectID + "," + GetRelationID(ldb, ParentObjectID) + ")", "[Link]", "IDChild");
      }
      catch (Exception m)
      {
        Console.WriteLine("Ошибка в WriteLink:" + m.Message);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Метод, получения ID категории объекта из таблицы Category базы данных
    /// </summary>
    /// <param name="ldb"></param>
    /// <param name="idclass"></param>
    /// <returns></returns>
    private int GetCategoryID(AccessDatabase ldb, int idclass)
    {
      // Joins Category with Class to get the category that owns this class on the server held in
      // IDServer.
      return ldb.SelectScalarValue("Select Class.IDCategory from Category left join Class on Category.IDCategory=Class.IDCategory where IDServer="+IDServer+" and IDClass="+idclass);
    }
    public String GetCategoryName(AccessDatabase ldb, int idserver)
    {
      // Same join as GetCategoryID, but filtered by the idserver argument and the object's own
      // IDClass, and it returns the name.
      return ldb.SelectStringValue("Select Category.CategoryName from Category left join Class on Category.IDCategory=Class.IDCategory where IDServer="+idserver+" and IDClass="+IDClass);
    }

    /// <summary>
    /// Метод, получения ID объекта из таблицы Object
    /// </summary>
    /// <param name="ldb"></param>
    /// <param name="idinstance"></param>
    /// <returns></returns>
    private int GetObjectID(AccessDatabase ldb, int idinstance, int idclass)
    {
      return ldb.SelectScalarValue("Select IDObject from [Object] where IDServer="+IDServer+" and IDInstance="+idinstance+" and IDClass="+idclass);
    }
    private int GetRelationID(AccessDatabase ldb, int parentobjectid)
    {
      // Goes from this object to its category, then to Relation rows where that category is the
      // child. It keeps the row whose parent is the parent object's category.
      return ldb.SelectScalarValue(" Select IDRelation from ([Object]  left join Category on Category.IDCategory=[Object].IDCategory)  left join Relation on Category.IDCategory=Relation.IDChild  where [Object].IDObject = " + IDObject + " and Relation.IDParent in(Select IDCategory from [Object] where IDObject=" + parentobjectid + ")");
    }

    private static String EscapeSql(String value)
    {
      // Doubles each single quote so text stays inside its quoted SQL literal; null becomes empty
      // text.
      return value == null ? "" : value.Replace("'", "''");
    }
  }

  [Serializable]
  public class ObjectList
  {
    public Object Parent;
    public List<Object> ObjList;

    /// <summary>
    /// Only the parent is kept; ObjList starts empty.
    /// </summary>
    public ObjectList(String _groupname, Object _parent=null)
    {
      Parent = _parent;
      ObjList = new List<Object>();
    }
  }
}
