/*
 * Holds the display state of one guarded object: its identifiers, text, tooltip, level, a set of
 * status enums and a drawing point. The full constructor maps raw integer codes to the enums, the
 * short one sets only the two identifiers, and the copy constructor duplicates another instance
 * with a PointF of its own.
 */
using System;
using System.Drawing;

namespace Ixtario.Monitoring
{
  [Serializable]
  public class GuardedObject
  {
    public int idObj;
    public int numObj;
    public int Index;
    public string text;
    public int Level;
    public enumStatusExist stExist;
    public enumStatusAction stAction;
    public enumStatusExpression stExpression;
    public enumStatusDevice stDevice;
    public enumStatusConnect stConnect;
    public enumStatusProcessing stProcessing;
    public enumStatusTechnologists stTechnologists;
    public bool isIncludes;
    public string toolTipText;
    public PointF gc;

    public GuardedObject(int id, int num, string txt, int lvl, int exist, int act, int expr, int dev, int cnct, int thnlg, bool incl, string ttt, int proces)
    {
      idObj = id;
      numObj = num;
      Level = lvl;
      stExist = (enumStatusExist)exist;
      // Codes above 161 are shifted down, so 163 gives enumStatusAction value 2. A code of 161 or
      // less leaves the field at its default zero value.
      if (act > 161) stAction = (enumStatusAction)(act - 161);
      // Only exactly 165 sets Alarm; any other code leaves the default.
      if (expr == 165) stExpression = enumStatusExpression.Alarm;
      stDevice = (enumStatusDevice)dev;
      stConnect = (enumStatusConnect)cnct;
      stTechnologists = (enumStatusTechnologists)thnlg;
      isIncludes = incl;
      text = txt;
      toolTipText = ttt;
      stProcessing = (enumStatusProcessing)proces;
      gc = new PointF();
    }

    public GuardedObject(int id, int num)
    {
      idObj = id;
      numObj = num;
      gc = new PointF();
    }

    public GuardedObject(GuardedObject source)
    {
      idObj = source.idObj;
      numObj = source.numObj;
      Level = source.Level;
      stExist = source.stExist;
      stAction = source.stAction;
      stExpression = source.stExpression;
      stDevice = source.stDevice;
      stConnect = source.stConnect;
      stTechnologists = source.stTechnologists;
      isIncludes = source.isIncludes;
      text = source.text;
      toolTipText = source.toolTipText;
      stProcessing = source.stProcessing;
      gc = new PointF();
      gc.X = source.gc.X;
      gc.Y = source.gc.Y;
    }
  }
}
