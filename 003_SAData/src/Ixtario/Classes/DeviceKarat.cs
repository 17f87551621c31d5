/*
 * Maps one family of fire devices between SQL Server rows and objects. DeviceKarat adds five
 * Yes/No-coded settings and a session number to DeviceFire, and five subclasses reuse those
 * members. Each subclass's (id, connectdb) constructor queries its own q-prefixed view by ID and
 * copies every non-NULL column into fields. WriteToDatabase works the other way: it renders every
 * field as a named parameter and executes an Insert- or Update-prefixed stored procedure, chosen
 * by whether ID is 0. DeviceKarat24 and DeviceKvarz override _IDClass so that a new class ID is
 * kept only after a database check function returns a positive number.
 */
namespace Ixtario.Classes {
    using Ixtario.DataBase;
    
    
    /// <summary>
    ///Устройство АКАРАТ
    ///</summary>
    public class DeviceKarat : Ixtario.Classes.DeviceFire {
        /// <summary>
        /// Every member of the five enums below has an explicit value, so reordering members
        /// changes nothing; only editing a number does. No member in any of them is 0, so
        /// default(FireSirenStopping_Enum) and a zero in the matching field equal neither Yes nor
        /// No.
        /// </summary>
        public enum FireSirenStopping_Enum {
            
            /// <summary>
            /// Yes is declared first here but carries the higher code, 119 against No's 118. The
            /// other enums do not all use this order, so compare members by name, not by position.
            /// </summary>
            Yes = 119,
            
            No = 118,
        }
        
        /// <summary>
        /// Unlike FireSirenStopping_Enum, No is listed first here and also has the lower code, 116
        /// against 117.
        /// </summary>
        public enum FailOutput_Enum {
            
            No = 116,
            
            Yes = 117,
        }
        
        /// <summary>
        /// With 120 and 121, the three enums for the byte fields use the six distinct codes 116 to
        /// 121, so no two of their members share a value.
        /// </summary>
        public enum FailAuding_Enum {
            
            No = 120,
            
            Yes = 121,
        }
        
        /// <summary>
        /// The codes 188 and 189 would fit in a byte, yet the AutoReonset field is an int, so a
        /// member cast to int stores into it directly.
        /// </summary>
        public enum AutoReonset_Enum {
            
            No = 188,
            
            Yes = 189,
        }
        
        /// <summary>
        /// Yes is listed first again with the higher code, 191 against 190, as in
        /// FireSirenStopping_Enum.
        /// </summary>
        public enum AttentionOutput_Enum {
            
            Yes = 191,
            
            No = 190,
        }
        
        /// <summary>
        /// Set from the FireSirenStopping column only when that column is not NULL; until then it
        /// holds 0, which matches no member of FireSirenStopping_Enum.
        /// </summary>
        public byte FireSirenStopping;
        
        /// <summary>
        /// A byte, so the loading constructors unbox its column with (byte), and the column must
        /// come back as tinyint. Any other boxed type throws InvalidCastException, even an int
        /// holding 116.
        /// </summary>
        public byte FailOutput;
        
        public byte FailAuding;
        
        /// <summary>
        /// Declared int rather than byte, so its column is unboxed with (int) and must map to int
        /// in the result set; a smallint or tinyint column would make that cast throw.
        /// </summary>
        public int AutoReonset;
        
        /// <summary>
        /// Same int storage as AutoReonset, loaded only when the AttentionOutput column is not
        /// NULL.
        /// </summary>
        public int AttentionOutput;
        
        public int SecuritySession;
        
        /// <summary>
        /// The subclasses need this constructor: their constructors call base() implicitly and
        /// would not compile if only the (id, connectdb) constructor were declared. It assigns no
        /// fields itself.
        /// </summary>
        public DeviceKarat() {
        }
        
        /// <summary>
        /// Loads a DeviceKarat whose ID matches id from the qDeviceKarat view and keeps connectdb
        /// in db for later database calls.
        /// </summary>
        public DeviceKarat(int id, SqlServerDatabase connectdb) {
            // Assigned first because the query just below runs through db.
            db = connectdb;
            System.Data.DataTable srcdeviceKarat;
            // id is an int, so it is appended as decimal digits; for id 42 the text is Select *
            // from [qDeviceKarat] where ID =42.
            srcdeviceKarat = db.SelectTableQuery(("Select * from [qDeviceKarat] where ID ="+id));
            // When no row matches, the loop body does not run and the fields keep the values they
            // had. When several rows match, each one overwrites the previous one and the last row
            // wins.
            foreach (System.Data.DataRow rowdeviceKarat in srcdeviceKarat.Rows) {
                // Keeps the source row in the row field, so after the loop row refers to the last
                // row read.
                row = rowdeviceKarat;
                // Each column is copied only when it is not DBNull, because a cast on DBNull.Value
                // throws InvalidCastException; a NULL column leaves its field unchanged.
                if ((row["ID"] != System.DBNull.Value)) {
                    ID = ((int)(row["ID"]));
                }
                if ((row["IDClass"] != System.DBNull.Value)) {
                    IDClass = ((int)(row["IDClass"]));
                }
                if ((row["Caption"] != System.DBNull.Value)) {
                    // (string) also needs the column to hold character data; any other type
                    // throws.
                    Caption = ((string)(row["Caption"]));
                }
                if ((row["State"] != System.DBNull.Value)) {
                    // State is unboxed as byte, so its column is expected to be tinyint.
                    State = ((byte)(row["State"]));
                }
                if ((row["ChangeDate"] != System.DBNull.Value)) {
                    // DateTime columns unbox directly; a datetimeoffset column would come back as
                    // DateTimeOffset and fail this cast.
                    ChangeDate = ((System.DateTime)(row["ChangeDate"]));
                }
                if ((row["CreateDate"] != System.DBNull.Value)) {
                    CreateDate = ((System.DateTime)(row["CreateDate"]));
                }
                if ((row["Condition"] != System.DBNull.Value)) {
                    Condition = ((int)(row["Condition"]));
                }
                if ((row["ConditionTime"] != System.DBNull.Value)) {
                    ConditionTime = ((System.DateTime)(row["ConditionTime"]));
                }
                if ((row["Number"] != System.DBNull.Value)) {
                    // Number and DeviceNumber are short, so their columns must map to Int16, that
                    // is smallint.
                    Number = ((short)(row["Number"]));
                }
                if ((row["IDDevice"] != System.DBNull.Value)) {
                    IDDevice = ((int)(row["IDDevice"]));
                }
                if ((row["Address"] != System.DBNull.Value)) {
                    Address = ((int)(row["Address"]));
                }
                if ((row["DeviceNumber"] != System.DBNull.Value)) {
                    DeviceNumber = ((short)(row["DeviceNumber"]));
                }
                if ((row[""] != System.DBNull.Value)) {
                    CommCount = ((int)(row[""]));
                }
                if ((row["DeviceDescription"] != System.DBNull.Value)) {
                    DeviceDescription = ((string)(row["DeviceDescription"]));
                }
                if ((row["SerialNumber"] != System.DBNull.Value)) {
                    SerialNumber = ((int)(row["SerialNumber"]));
                }
                if ((row["ProductionDate"] != System.DBNull.Value)) {
                    ProductionDate = ((System.DateTime)(row["ProductionDate"]));
                }
                if ((row["EventAuding"] != System.DBNull.Value)) {
                    EventAuding = ((byte)(row["EventAuding"]));
                }
                if ((row["TestInterval"] != System.DBNull.Value)) {
                    // TestInterval is also unboxed as short, like Number.
                    TestInterval = ((short)(row["TestInterval"]));
                }
                if ((row["ProgramSession"] != System.DBNull.Value)) {
                    ProgramSession = ((int)(row["ProgramSession"]));
                }
                if ((row["FireSirenStopping"] != System.DBNull.Value)) {
                    // The columns from here on fill the fields declared in DeviceKarat; the ones
                    // above fill fields this class inherits.
                    FireSirenStopping = ((byte)(row["FireSirenStopping"]));
                }
                if ((row["FailOutput"] != System.DBNull.Value)) {
                    FailOutput = ((byte)(row["FailOutput"]));
                }
                if ((row["FailAuding"] != System.DBNull.Value)) {
                    FailAuding = ((byte)(row["FailAuding"]));
                }
                if ((row["AutoReonset"] != System.DBNull.Value)) {
                    // AutoReonset, AttentionOutput and SecuritySession are read as int, although
                    // the first two have enums whose codes would fit in a byte.
                    AutoReonset = ((int)(row["AutoReonset"]));
                }
                if ((row["AttentionOutput"] != System.DBNull.Value)) {
                    AttentionOutput = ((int)(row["AttentionOutput"]));
                }
                if ((row["SecuritySession"] != System.DBNull.Value)) {
                    // The last column copied; the WriteToDatabase overrides also send this value
                    // last.
                    SecuritySession = ((int)(row["SecuritySession"]));
                }
            }
        }
        
        /// <summary>
        /// The underscore properties pass straight through to the public fields with no checks or
        /// database calls, so the property and the field can be used interchangeably.
        /// </summary>
        public byte _FireSirenStopping {
            get {
                return FireSirenStopping;
            }
            set {
                FireSirenStopping = value;
            }
        }
        
        /// <summary>
        /// Like _FireSirenStopping, a direct pass-through to FailOutput.
        /// </summary>
        public byte _FailOutput {
            get {
                return FailOutput;
            }
            set {
                FailOutput = value;
            }
        }
        
        /// <summary>
        /// A direct pass-through to FailAuding with no range check, so any byte can be stored.
        /// </summary>
        public byte _FailAuding {
            get {
                return FailAuding;
            }
            set {
                FailAuding = value;
            }
        }
        
        /// <summary>
        /// A direct pass-through to AutoReonset; it accepts any int, not only the AutoReonset_Enum
        /// codes.
        /// </summary>
        public int _AutoReonset {
            get {
                return AutoReonset;
            }
            set {
                AutoReonset = value;
            }
        }
        
        /// <summary>
        /// A direct pass-through to AttentionOutput; it accepts any int, not only the
        /// AttentionOutput_Enum codes.
        /// </summary>
        public int _AttentionOutput {
            get {
                return AttentionOutput;
            }
            set {
                AttentionOutput = value;
            }
        }
        
        /// <summary>
        /// A direct pass-through to SecuritySession.
        /// </summary>
        public int _SecuritySession {
            get {
                return SecuritySession;
            }
            set {
                SecuritySession = value;
            }
        }
        
        /// <summary>
        /// Turns text into a Unicode T-SQL literal for the hand-built procedure calls: null becomes
        /// the bare keyword NULL, and any other string is wrapped as N'...'.
        /// </summary>
        protected static string SqlString(string value) {
            // Checked first so that null is sent as NULL; calling Replace on null would throw
            // NullReferenceException.
            if ((value == null)) {
                return "NULL";
            }
            // Each single quote is doubled so that it stays inside the literal: it's becomes
            // N'it''s'.
            return ("N'" + (value.Replace("'", "''") + "'"));
        }
    }
    
    /// <summary>
    ///Устройство Гранит 2.4
    ///</summary>
    public class DeviceGranit24 : Ixtario.Classes.DeviceKarat {
        /// <summary>
        /// Sets no fields itself; the querying constructor below does not call it.
        /// </summary>
        public DeviceGranit24() {
        }
        
        /// <summary>
        /// Its implicit base() call runs the parameterless DeviceKarat constructor, not
        /// DeviceKarat(int, ...), so qDeviceKarat is not read. The body then repeats DeviceKarat's
        /// column-by-column copy against this class's own view.
        /// </summary>
        public DeviceGranit24(int id, SqlServerDatabase connectdb) {
            db = connectdb;
            System.Data.DataTable srcdeviceGranit24;
            // Same query text as DeviceKarat's, but against qDeviceGranit24, so that view must
            // expose every column read below; the DataRow indexer throws ArgumentException for an
            // unknown column name.
            srcdeviceGranit24 = db.SelectTableQuery(("Select * from [qDeviceGranit24] where ID ="+id));
            // Zero rows leave the fields as they were; several rows leave the values from the last
            // one.
            foreach (System.Data.DataRow rowdeviceGranit24 in srcdeviceGranit24.Rows) {
                row = rowdeviceGranit24;
                // Same DBNull guard as in DeviceKarat: NULL columns leave their fields untouched.
                if ((row["ID"] != System.DBNull.Value)) {
                    ID = ((int)(row["ID"]));
                }
                if ((row["IDClass"] != System.DBNull.Value)) {
                    IDClass = ((int)(row["IDClass"]));
                }
                if ((row["Caption"] != System.DBNull.Value)) {
                    Caption = ((string)(row["Caption"]));
                }
                if ((row["State"] != System.DBNull.Value)) {
                    State = ((byte)(row["State"]));
                }
                if ((row["ChangeDate"] != System.DBNull.Value)) {
                    ChangeDate = ((System.DateTime)(row["ChangeDate"]));
                }
                if ((row["CreateDate"] != System.DBNull.Value)) {
                    CreateDate = ((System.DateTime)(row["CreateDate"]));
                }
                if ((row["Condition"] != System.DBNull.Value)) {
                    Condition = ((int)(row["Condition"]));
                }
                if ((row["ConditionTime"] != System.DBNull.Value)) {
                    ConditionTime = ((System.DateTime)(row["ConditionTime"]));
                }
                if ((row["Number"] != System.DBNull.Value)) {
                    Number = ((short)(row["Number"]));
                }
                if ((row["IDDevice"] != System.DBNull.Value)) {
                    IDDevice = ((int)(row["IDDevice"]));
                }
                if ((row["Address"] != System.DBNull.Value)) {
                    Address = ((int)(row["Address"]));
                }
                if ((row["DeviceNumber"] != System.DBNull.Value)) {
                    DeviceNumber = ((short)(row["DeviceNumber"]));
                }
                if ((row[""] != System.DBNull.Value)) {
                    CommCount = ((int)(row[""]));
                }
                if ((row["DeviceDescription"] != System.DBNull.Value)) {
                    DeviceDescription = ((string)(row["DeviceDescription"]));
                }
                if ((row["SerialNumber"] != System.DBNull.Value)) {
                    SerialNumber = ((int)(row["SerialNumber"]));
                }
                if ((row["ProductionDate"] != System.DBNull.Value)) {
                    ProductionDate = ((System.DateTime)(row["ProductionDate"]));
                }
                if ((row["EventAuding"] != System.DBNull.Value)) {
                    EventAuding = ((byte)(row["EventAuding"]));
                }
                if ((row["TestInterval"] != System.DBNull.Value)) {
                    TestInterval = ((short)(row["TestInterval"]));
                }
                if ((row["ProgramSession"] != System.DBNull.Value)) {
                    ProgramSession = ((int)(row["ProgramSession"]));
                }
                if ((row["FireSirenStopping"] != System.DBNull.Value)) {
                    // The DeviceKarat fields are copied here too, because the loading constructor
                    // of the base class does not run for this type.
                    FireSirenStopping = ((byte)(row["FireSirenStopping"]));
                }
                if ((row["FailOutput"] != System.DBNull.Value)) {
                    FailOutput = ((byte)(row["FailOutput"]));
                }
                if ((row["FailAuding"] != System.DBNull.Value)) {
                    FailAuding = ((byte)(row["FailAuding"]));
                }
                if ((row["AutoReonset"] != System.DBNull.Value)) {
                    AutoReonset = ((int)(row["AutoReonset"]));
                }
                if ((row["AttentionOutput"] != System.DBNull.Value)) {
                    AttentionOutput = ((int)(row["AttentionOutput"]));
                }
                if ((row["SecuritySession"] != System.DBNull.Value)) {
                    SecuritySession = ((int)(row["SecuritySession"]));
                }
            }
        }
        
        /// <summary>
        /// Saves the object in one T-SQL batch. Every field becomes a named argument, ID chooses
        /// between InsertDeviceGranit24 and UpdateDeviceGranit24, and the procedure's return code
        /// is selected back.
        /// </summary>
        public override int WriteToDatabase() {
            int ret = 0;
            string proc = "DeviceGranit24";
            // Numbers are appended in decimal by string concatenation, strings go through
            // SqlString and dates through SqlDate. For example, ID 5 and State 2 give text
            // starting @ID = 5, @IDClass = ..., @State = 2. The @ID argument is sent on an insert
            // too, where it is 0.
            string args = ("@ID = "+(ID+(", @IDClass = "+(IDClass+(", @State = "+(State+(", @ChangeDate = "+(SqlDate(ChangeDate)+(", @CreateDate = "+(SqlDate(CreateDate)+(", @Condition = "+(Condition+(", @ConditionTime = "+(SqlDate(ConditionTime)+(", @Number = "+(Number+(", @IDDevice = "+(IDDevice+(", @Address = "+(Address+(", @DeviceNumber = "+(DeviceNumber+(", @CommCount = "+(CommCount+(", @DeviceDescription = "+(SqlString(DeviceDescription)+(", @SerialNumber = "+(SerialNumber+(", @ProductionDate = "+(SqlDate(ProductionDate)+(", @EventAuding = "+(EventAuding+(", @TestInterval = "+(TestInterval+(", @ProgramSession = "+(ProgramSession+(", @FireSirenStopping = "+(FireSirenStopping+(", @FailOutput = "+(FailOutput+(", @FailAuding = "+(FailAuding+(", @AutoReonset = "+(AutoReonset+(", @AttentionOutput = "+(AttentionOutput+(", @SecuritySession = "+SecuritySession)))))))))))))))))))))))))))))))))))))))))))))));
            // ID 0 selects the Insert procedure and any other value, negative ones included, the
            // Update procedure: ID 0 gives InsertDeviceGranit24, and ID 17 gives
            // UpdateDeviceGranit24.
            if ((ID == 0)) {
                proc = ("Insert" + proc);
            }
            else {
                proc = ("Update" + proc);
            }
            // The batch stores the procedure's return value in @id and selects it, for example:
            // Declare @id int; Execute @id = [dbo].[UpdateDeviceGranit24] @ID = 17, ...; Select
            // @id.
            ret = db.ExecuteProcedure(((("Declare @id int; Execute @id = [dbo].[" + proc) 
                            + ("] " + (args + "; Select @id")))));
            // ret is only returned and ID is not changed, so a second call on the same object with
            // ID still 0 picks the Insert procedure again.
            return ret;
        }
    }
    
    /// <summary>
    ///Устройство Каскад 2.4
    ///</summary>
    public class DeviceKarat24 : Ixtario.Classes.DeviceKarat {
        /// <summary>
        /// Sets no fields; DeviceKarat31's constructors call it implicitly.
        /// </summary>
        public DeviceKarat24() {
        }
        
        /// <summary>
        /// Here the implicit base() is DeviceKarat(), which assigns nothing, so qDeviceKarat is not
        /// read; only the qDeviceKarat24 view below fills the fields.
        /// </summary>
        public DeviceKarat24(int id, SqlServerDatabase connectdb) {
            db = connectdb;
            System.Data.DataTable srcdeviceKarat24;
            // For id 42 the text is Select * from [qDeviceKarat24] where ID =42; the view must
            // supply every column name used below.
            srcdeviceKarat24 = db.SelectTableQuery(("Select * from [qDeviceKarat24] where ID ="+id));
            // As in the other loading constructors, the last matching row wins, and with no match
            // the fields stay as they were.
            foreach (System.Data.DataRow rowdeviceKarat24 in srcdeviceKarat24.Rows) {
                row = rowdeviceKarat24;
                // NULL columns are skipped, so their fields keep earlier values instead of
                // throwing on the cast.
                if ((row["ID"] != System.DBNull.Value)) {
                    ID = ((int)(row["ID"]));
                }
                if ((row["IDClass"] != System.DBNull.Value)) {
                    IDClass = ((int)(row["IDClass"]));
                }
                if ((row["Caption"] != System.DBNull.Value)) {
                    Caption = ((string)(row["Caption"]));
                }
                if ((row["State"] != System.DBNull.Value)) {
                    State = ((byte)(row["State"]));
                }
                if ((row["ChangeDate"] != System.DBNull.Value)) {
                    ChangeDate = ((System.DateTime)(row["ChangeDate"]));
                }
                if ((row["CreateDate"] != System.DBNull.Value)) {
                    CreateDate = ((System.DateTime)(row["CreateDate"]));
                }
                if ((row["Condition"] != System.DBNull.Value)) {
                    Condition = ((int)(row["Condition"]));
                }
                if ((row["ConditionTime"] != System.DBNull.Value)) {
                    ConditionTime = ((System.DateTime)(row["ConditionTime"]));
                }
                if ((row["Number"] != System.DBNull.Value)) {
                    Number = ((short)(row["Number"]));
                }
                if ((row["IDDevice"] != System.DBNull.Value)) {
                    IDDevice = ((int)(row["IDDevice"]));
                }
                if ((row["Address"] != System.DBNull.Value)) {
                    Address = ((int)(row["Address"]));
                }
                if ((row["DeviceNumber"] != System.DBNull.Value)) {
                    DeviceNumber = ((short)(row["DeviceNumber"]));
                }
                if ((row[""] != System.DBNull.Value)) {
                    CommCount = ((int)(row[""]));
                }
                if ((row["DeviceDescription"] != System.DBNull.Value)) {
                    DeviceDescription = ((string)(row["DeviceDescription"]));
                }
                if ((row["SerialNumber"] != System.DBNull.Value)) {
                    SerialNumber = ((int)(row["SerialNumber"]));
                }
                if ((row["ProductionDate"] != System.DBNull.Value)) {
                    ProductionDate = ((System.DateTime)(row["ProductionDate"]));
                }
                if ((row["EventAuding"] != System.DBNull.Value)) {
                    EventAuding = ((byte)(row["EventAuding"]));
                }
                if ((row["TestInterval"] != System.DBNull.Value)) {
                    TestInterval = ((short)(row["TestInterval"]));
                }
                if ((row["ProgramSession"] != System.DBNull.Value)) {
                    ProgramSession = ((int)(row["ProgramSession"]));
                }
                // The DeviceKarat settings are copied here as well, with the same byte and int
                // casts as in the base class.
                if ((row["FireSirenStopping"] != System.DBNull.Value)) {
                    FireSirenStopping = ((byte)(row["FireSirenStopping"]));
                }
                if ((row["FailOutput"] != System.DBNull.Value)) {
                    FailOutput = ((byte)(row["FailOutput"]));
                }
                if ((row["FailAuding"] != System.DBNull.Value)) {
                    FailAuding = ((byte)(row["FailAuding"]));
                }
                if ((row["AutoReonset"] != System.DBNull.Value)) {
                    AutoReonset = ((int)(row["AutoReonset"]));
                }
                if ((row["AttentionOutput"] != System.DBNull.Value)) {
                    AttentionOutput = ((int)(row["AttentionOutput"]));
                }
                if ((row["SecuritySession"] != System.DBNull.Value)) {
                    SecuritySession = ((int)(row["SecuritySession"]));
                }
            }
        }
        
        /// <summary>
        /// A new class ID is accepted only after the database approves it; the getter just returns
        /// IDClass. DeviceKarat31 and DeviceKarat32 inherit this override, so the same
        /// CheckDeviceKarat24IDClass function checks them.
        /// </summary>
        public override int _IDClass {
            get {
                return IDClass;
            }
            set {
                // The arguments are the current ID and the proposed value; ID 15 and value 7 give
                // 15, 7.
                string args = (ID+(", "+value));
                // For that example the statement is Select [dbo].[CheckDeviceKarat24IDClass](15,
                // 7), so the check sees whatever ID the object holds at the moment of the call.
                int result = db.ExecuteProcedure(("Select [dbo].[CheckDeviceKarat24IDClass]("+(args+")")));
                // Only a positive result stores the value. Zero or a negative result leaves
                // IDClass unchanged without an exception, so a caller reads _IDClass back to learn
                // whether the change took effect.
                if ((result > 0)) {
                    IDClass = value;
                }
            }
        }
        
        /// <summary>
        /// Same save scheme as DeviceGranit24, with the DeviceKarat24 procedure pair. It sends the
        /// IDClass field directly, so a value assigned to the field rather than through _IDClass
        /// reaches the database without the check.
        /// </summary>
        public override int WriteToDatabase() {
            int ret = 0;
            string proc = "DeviceKarat24";
            string args = ("@ID = "+(ID+(", @IDClass = "+(IDClass+(", @State = "+(State+(", @ChangeDate = "+(SqlDate(ChangeDate)+(", @CreateDate = "+(SqlDate(CreateDate)+(", @Condition = "+(Condition+(", @ConditionTime = "+(SqlDate(ConditionTime)+(", @Number = "+(Number+(", @IDDevice = "+(IDDevice+(", @Address = "+(Address+(", @DeviceNumber = "+(DeviceNumber+(", @CommCount = "+(CommCount+(", @DeviceDescription = "+(SqlString(DeviceDescription)+(", @SerialNumber = "+(SerialNumber+(", @ProductionDate = "+(SqlDate(ProductionDate)+(", @EventAuding = "+(EventAuding+(", @TestInterval = "+(TestInterval+(", @ProgramSession = "+(ProgramSession+(", @FireSirenStopping = "+(FireSirenStopping+(", @FailOutput = "+(FailOutput+(", @FailAuding = "+(FailAuding+(", @AutoReonset = "+(AutoReonset+(", @AttentionOutput = "+(AttentionOutput+(", @SecuritySession = "+SecuritySession)))))))))))))))))))))))))))))))))))))))))))))));
            // ID 0 gives InsertDeviceKarat24; any other ID gives UpdateDeviceKarat24.
            if ((ID == 0)) {
                proc = ("Insert" + proc);
            }
            else {
                proc = ("Update" + proc);
            }
            // The procedure's return code is captured in @id and selected as the batch's last
            // result.
            ret = db.ExecuteProcedure(((("Declare @id int; Execute @id = [dbo].[" + proc) 
                            + ("] " + (args + "; Select @id")))));
            // The result is handed back as is; ID is not updated from it.
            return ret;
        }
    }
    
    /// <summary>
    ///Устройство Каскад 3.1
    ///</summary>
    public class DeviceKarat31 : Ixtario.Classes.DeviceKarat24 {
        /// <summary>
        /// Sets no fields; DeviceKarat32's constructors call it implicitly.
        /// </summary>
        public DeviceKarat31() {
        }
        
        /// <summary>
        /// Its implicit base() is DeviceKarat24's parameterless constructor, so neither
        /// qDeviceKarat24 nor qDeviceKarat is read; qDeviceKarat31 supplies every value.
        /// </summary>
        public DeviceKarat31(int id, SqlServerDatabase connectdb) {
            db = connectdb;
            System.Data.DataTable srcdeviceKarat31;
            // For id 42 the text is Select * from [qDeviceKarat31] where ID =42.
            srcdeviceKarat31 = db.SelectTableQuery(("Select * from [qDeviceKarat31] where ID ="+id));
            // The last matching row wins; no match leaves the fields unchanged.
            foreach (System.Data.DataRow rowdeviceKarat31 in srcdeviceKarat31.Rows) {
                row = rowdeviceKarat31;
                // The DBNull guard keeps the cast from throwing on NULL columns and leaves those
                // fields as they were.
                if ((row["ID"] != System.DBNull.Value)) {
                    ID = ((int)(row["ID"]));
                }
                if ((row["IDClass"] != System.DBNull.Value)) {
                    IDClass = ((int)(row["IDClass"]));
                }
                if ((row["Caption"] != System.DBNull.Value)) {
                    Caption = ((string)(row["Caption"]));
                }
                if ((row["State"] != System.DBNull.Value)) {
                    State = ((byte)(row["State"]));
                }
                if ((row["ChangeDate"] != System.DBNull.Value)) {
                    ChangeDate = ((System.DateTime)(row["ChangeDate"]));
                }
                if ((row["CreateDate"] != System.DBNull.Value)) {
                    CreateDate = ((System.DateTime)(row["CreateDate"]));
                }
                if ((row["Condition"] != System.DBNull.Value)) {
                    Condition = ((int)(row["Condition"]));
                }
                if ((row["ConditionTime"] != System.DBNull.Value)) {
                    ConditionTime = ((System.DateTime)(row["ConditionTime"]));
                }
                if ((row["Number"] != System.DBNull.Value)) {
                    Number = ((short)(row["Number"]));
                }
                if ((row["IDDevice"] != System.DBNull.Value)) {
                    IDDevice = ((int)(row["IDDevice"]));
                }
                if ((row["Address"] != System.DBNull.Value)) {
                    Address = ((int)(row["Address"]));
                }
                if ((row["DeviceNumber"] != System.DBNull.Value)) {
                    DeviceNumber = ((short)(row["DeviceNumber"]));
                }
                if ((row[""] != System.DBNull.Value)) {
                    CommCount = ((int)(row[""]));
                }
                if ((row["DeviceDescription"] != System.DBNull.Value)) {
                    DeviceDescription = ((string)(row["DeviceDescription"]));
                }
                if ((row["SerialNumber"] != System.DBNull.Value)) {
                    SerialNumber = ((int)(row["SerialNumber"]));
                }
                if ((row["ProductionDate"] != System.DBNull.Value)) {
                    ProductionDate = ((System.DateTime)(row["ProductionDate"]));
                }
                if ((row["EventAuding"] != System.DBNull.Value)) {
                    EventAuding = ((byte)(row["EventAuding"]));
                }
                if ((row["TestInterval"] != System.DBNull.Value)) {
                    TestInterval = ((short)(row["TestInterval"]));
                }
                if ((row["ProgramSession"] != System.DBNull.Value)) {
                    ProgramSession = ((int)(row["ProgramSession"]));
                }
                // The DeviceKarat-specific settings follow, read with the same byte and int casts.
                if ((row["FireSirenStopping"] != System.DBNull.Value)) {
                    FireSirenStopping = ((byte)(row["FireSirenStopping"]));
                }
                if ((row["FailOutput"] != System.DBNull.Value)) {
                    FailOutput = ((byte)(row["FailOutput"]));
                }
                if ((row["FailAuding"] != System.DBNull.Value)) {
                    FailAuding = ((byte)(row["FailAuding"]));
                }
                if ((row["AutoReonset"] != System.DBNull.Value)) {
                    AutoReonset = ((int)(row["AutoReonset"]));
                }
                if ((row["AttentionOutput"] != System.DBNull.Value)) {
                    AttentionOutput = ((int)(row["AttentionOutput"]));
                }
                if ((row["SecuritySession"] != System.DBNull.Value)) {
                    SecuritySession = ((int)(row["SecuritySession"]));
                }
            }
        }
        
        /// <summary>
        /// Uses the DeviceKarat31 procedure pair. _IDClass still comes from DeviceKarat24, so a
        /// class ID set through it is checked by CheckDeviceKarat24IDClass even for this type.
        /// </summary>
        public override int WriteToDatabase() {
            int ret = 0;
            string proc = "DeviceKarat31";
            string args = ("@ID = "+(ID+(", @IDClass = "+(IDClass+(", @State = "+(State+(", @ChangeDate = "+(SqlDate(ChangeDate)+(", @CreateDate = "+(SqlDate(CreateDate)+(", @Condition = "+(Condition+(", @ConditionTime = "+(SqlDate(ConditionTime)+(", @Number = "+(Number+(", @IDDevice = "+(IDDevice+(", @Address = "+(Address+(", @DeviceNumber = "+(DeviceNumber+(", @CommCount = "+(CommCount+(", @DeviceDescription = "+(SqlString(DeviceDescription)+(", @SerialNumber = "+(SerialNumber+(", @ProductionDate = "+(SqlDate(ProductionDate)+(", @EventAuding = "+(EventAuding+(", @TestInterval = "+(TestInterval+(", @ProgramSession = "+(ProgramSession+(", @FireSirenStopping = "+(FireSirenStopping+(", @FailOutput = "+(FailOutput+(", @FailAuding = "+(FailAuding+(", @AutoReonset = "+(AutoReonset+(", @AttentionOutput = "+(AttentionOutput+(", @SecuritySession = "+SecuritySession)))))))))))))))))))))))))))))))))))))))))))))));
            // ID 0 gives InsertDeviceKarat31; any other ID gives UpdateDeviceKarat31.
            if ((ID == 0)) {
                proc = ("Insert" + proc);
            }
            else {
                proc = ("Update" + proc);
            }
            // Same batch shape as the other overrides: execute, capture the return code in @id,
            // select it.
            ret = db.ExecuteProcedure(((("Declare @id int; Execute @id = [dbo].[" + proc) 
                            + ("] " + (args + "; Select @id")))));
            // ID stays as it was after an insert, so a repeated call with ID 0 inserts again.
            return ret;
        }
    }
    
    /// <summary>
    ///Устройство Каскад 3.2
    ///</summary>
    public sealed class DeviceKarat32 : Ixtario.Classes.DeviceKarat31 {
        /// <summary>
        /// The class is sealed, so this type ends the chain; the constructor sets no fields.
        /// </summary>
        public DeviceKarat32() {
        }
        
        /// <summary>
        /// The implicit base() runs DeviceKarat31's parameterless constructor, so no other view is
        /// queried; qDeviceKarat32 alone supplies the fields.
        /// </summary>
        public DeviceKarat32(int id, SqlServerDatabase connectdb) {
            db = connectdb;
            System.Data.DataTable srcdeviceKarat32;
            // For id 42 the text is Select * from [qDeviceKarat32] where ID =42.
            srcdeviceKarat32 = db.SelectTableQuery(("Select * from [qDeviceKarat32] where ID ="+id));
            // The last matching row wins; with no match the fields keep their values.
            foreach (System.Data.DataRow rowdeviceKarat32 in srcdeviceKarat32.Rows) {
                row = rowdeviceKarat32;
                // NULL columns are skipped so that their casts do not throw.
                if ((row["ID"] != System.DBNull.Value)) {
                    ID = ((int)(row["ID"]));
                }
                if ((row["IDClass"] != System.DBNull.Value)) {
                    IDClass = ((int)(row["IDClass"]));
                }
                if ((row["Caption"] != System.DBNull.Value)) {
                    Caption = ((string)(row["Caption"]));
                }
                if ((row["State"] != System.DBNull.Value)) {
                    State = ((byte)(row["State"]));
                }
                if ((row["ChangeDate"] != System.DBNull.Value)) {
                    ChangeDate = ((System.DateTime)(row["ChangeDate"]));
                }
                if ((row["CreateDate"] != System.DBNull.Value)) {
                    CreateDate = ((System.DateTime)(row["CreateDate"]));
                }
                if ((row["Condition"] != System.DBNull.Value)) {
                    Condition = ((int)(row["Condition"]));
                }
                if ((row["ConditionTime"] != System.DBNull.Value)) {
                    ConditionTime = ((System.DateTime)(row["ConditionTime"]));
                }
                if ((row["Number"] != System.DBNull.Value)) {
                    Number = ((short)(row["Number"]));
                }
                if ((row["IDDevice"] != System.DBNull.Value)) {
                    IDDevice = ((int)(row["IDDevice"]));
                }
                if ((row["Address"] != System.DBNull.Value)) {
                    Address = ((int)(row["Address"]));
                }
                if ((row["DeviceNumber"] != System.DBNull.Value)) {
                    DeviceNumber = ((short)(row["DeviceNumber"]));
                }
                if ((row[""] != System.DBNull.Value)) {
                    CommCount = ((int)(row[""]));
                }
                if ((row["DeviceDescription"] != System.DBNull.Value)) {
                    DeviceDescription = ((string)(row["DeviceDescription"]));
                }
                if ((row["SerialNumber"] != System.DBNull.Value)) {
                    SerialNumber = ((int)(row["SerialNumber"]));
                }
                if ((row["ProductionDate"] != System.DBNull.Value)) {
                    ProductionDate = ((System.DateTime)(row["ProductionDate"]));
                }
                if ((row["EventAuding"] != System.DBNull.Value)) {
                    EventAuding = ((byte)(row["EventAuding"]));
                }
                if ((row["TestInterval"] != System.DBNull.Value)) {
                    TestInterval = ((short)(row["TestInterval"]));
                }
                if ((row["ProgramSession"] != System.DBNull.Value)) {
                    ProgramSession = ((int)(row["ProgramSession"]));
                }
                // The DeviceKarat settings are read here with the same byte and int casts as in
                // the base class.
                if ((row["FireSirenStopping"] != System.DBNull.Value)) {
                    FireSirenStopping = ((byte)(row["FireSirenStopping"]));
                }
                if ((row["FailOutput"] != System.DBNull.Value)) {
                    FailOutput = ((byte)(row["FailOutput"]));
                }
                if ((row["FailAuding"] != System.DBNull.Value)) {
                    FailAuding = ((byte)(row["FailAuding"]));
                }
                if ((row["AutoReonset"] != System.DBNull.Value)) {
                    AutoReonset = ((int)(row["AutoReonset"]));
                }
                if ((row["AttentionOutput"] != System.DBNull.Value)) {
                    AttentionOutput = ((int)(row["AttentionOutput"]));
                }
                if ((row["SecuritySession"] != System.DBNull.Value)) {
                    SecuritySession = ((int)(row["SecuritySession"]));
                }
            }
        }
        
        /// <summary>
        /// Targets InsertDeviceKarat32 or UpdateDeviceKarat32 with the same argument list as every
        /// other override in this namespace.
        /// </summary>
        public override int WriteToDatabase() {
            int ret = 0;
            string proc = "DeviceKarat32";
            string args = ("@ID = "+(ID+(", @IDClass = "+(IDClass+(", @State = "+(State+(", @ChangeDate = "+(SqlDate(ChangeDate)+(", @CreateDate = "+(SqlDate(CreateDate)+(", @Condition = "+(Condition+(", @ConditionTime = "+(SqlDate(ConditionTime)+(", @Number = "+(Number+(", @IDDevice = "+(IDDevice+(", @Address = "+(Address+(", @DeviceNumber = "+(DeviceNumber+(", @CommCount = "+(CommCount+(", @DeviceDescription = "+(SqlString(DeviceDescription)+(", @SerialNumber = "+(SerialNumber+(", @ProductionDate = "+(SqlDate(ProductionDate)+(", @EventAuding = "+(EventAuding+(", @TestInterval = "+(TestInterval+(", @ProgramSession = "+(ProgramSession+(", @FireSirenStopping = "+(FireSirenStopping+(", @FailOutput = "+(FailOutput+(", @FailAuding = "+(FailAuding+(", @AutoReonset = "+(AutoReonset+(", @AttentionOutput = "+(AttentionOutput+(", @SecuritySession = "+SecuritySession)))))))))))))))))))))))))))))))))))))))))))))));
            // ID 0 gives InsertDeviceKarat32; any other ID gives UpdateDeviceKarat32.
            if ((ID == 0)) {
                proc = ("Insert" + proc);
            }
            else {
                proc = ("Update" + proc);
            }
            // The procedure's return code is captured in @id and selected back.
            ret = db.ExecuteProcedure(((("Declare @id int; Execute @id = [dbo].[" + proc) 
                            + ("] " + (args + "; Select @id")))));
            // Returned unchanged; ID is not updated from it.
            return ret;
        }
    }
    
    /// <summary>
    ///Устройство Квартц
    ///</summary>
    public sealed class DeviceKvarz : Ixtario.Classes.DeviceKarat {
        /// <summary>
        /// Sealed like DeviceKarat32; the constructor sets no fields.
        /// </summary>
        public DeviceKvarz() {
        }
        
        /// <summary>
        /// Derives straight from DeviceKarat, so its implicit base() is the empty DeviceKarat
        /// constructor and only the qDeviceKvarz query below fills the fields.
        /// </summary>
        public DeviceKvarz(int id, SqlServerDatabase connectdb) {
            db = connectdb;
            System.Data.DataTable srcdeviceKvarz;
            // For id 42 the text is Select * from [qDeviceKvarz] where ID =42.
            srcdeviceKvarz = db.SelectTableQuery(("Select * from [qDeviceKvarz] where ID ="+id));
            // The last matching row wins; no match leaves the fields unchanged.
            foreach (System.Data.DataRow rowdeviceKvarz in srcdeviceKvarz.Rows) {
                row = rowdeviceKvarz;
                // NULL columns are skipped so that their casts do not throw.
                if ((row["ID"] != System.DBNull.Value)) {
                    ID = ((int)(row["ID"]));
                }
                if ((row["IDClass"] != System.DBNull.Value)) {
                    IDClass = ((int)(row["IDClass"]));
                }
                if ((row["Caption"] != System.DBNull.Value)) {
                    Caption = ((string)(row["Caption"]));
                }
                if ((row["State"] != System.DBNull.Value)) {
                    State = ((byte)(row["State"]));
                }
                if ((row["ChangeDate"] != System.DBNull.Value)) {
                    ChangeDate = ((System.DateTime)(row["ChangeDate"]));
                }
                if ((row["CreateDate"] != System.DBNull.Value)) {
                    CreateDate = ((System.DateTime)(row["CreateDate"]));
                }
                if ((row["Condition"] != System.DBNull.Value)) {
                    Condition = ((int)(row["Condition"]));
                }
                if ((row["ConditionTime"] != System.DBNull.Value)) {
                    ConditionTime = ((System.DateTime)(row["ConditionTime"]));
                }
                if ((row["Number"] != System.DBNull.Value)) {
                    Number = ((short)(row["Number"]));
                }
                if ((row["IDDevice"] != System.DBNull.Value)) {
                    IDDevice = ((int)(row["IDDevice"]));
                }
                if ((row["Address"] != System.DBNull.Value)) {
                    Address = ((int)(row["Address"]));
                }
                if ((row["DeviceNumber"] != System.DBNull.Value)) {
                    DeviceNumber = ((short)(row["DeviceNumber"]));
                }
                if ((row[""] != System.DBNull.Value)) {
                    CommCount = ((int)(row[""]));
                }
                if ((row["DeviceDescription"] != System.DBNull.Value)) {
                    DeviceDescription = ((string)(row["DeviceDescription"]));
                }
                if ((row["SerialNumber"] != System.DBNull.Value)) {
                    SerialNumber = ((int)(row["SerialNumber"]));
                }
                if ((row["ProductionDate"] != System.DBNull.Value)) {
                    ProductionDate = ((System.DateTime)(row["ProductionDate"]));
                }
                if ((row["EventAuding"] != System.DBNull.Value)) {
                    EventAuding = ((byte)(row["EventAuding"]));
                }
                if ((row["TestInterval"] != System.DBNull.Value)) {
                    TestInterval = ((short)(row["TestInterval"]));
                }
                if ((row["ProgramSession"] != System.DBNull.Value)) {
                    ProgramSession = ((int)(row["ProgramSession"]));
                }
                // The DeviceKarat settings are read with the same byte and int casts as in the
                // base class.
                if ((row["FireSirenStopping"] != System.DBNull.Value)) {
                    FireSirenStopping = ((byte)(row["FireSirenStopping"]));
                }
                if ((row["FailOutput"] != System.DBNull.Value)) {
                    FailOutput = ((byte)(row["FailOutput"]));
                }
                if ((row["FailAuding"] != System.DBNull.Value)) {
                    FailAuding = ((byte)(row["FailAuding"]));
                }
                if ((row["AutoReonset"] != System.DBNull.Value)) {
                    AutoReonset = ((int)(row["AutoReonset"]));
                }
                if ((row["AttentionOutput"] != System.DBNull.Value)) {
                    AttentionOutput = ((int)(row["AttentionOutput"]));
                }
                if ((row["SecuritySession"] != System.DBNull.Value)) {
                    SecuritySession = ((int)(row["SecuritySession"]));
                }
            }
        }
        
        /// <summary>
        /// Works like DeviceKarat24's guarded setter but calls CheckDeviceKvarzIDClass. DeviceKvarz
        /// derives from DeviceKarat, not DeviceKarat24, so it does not inherit that version.
        /// </summary>
        public override int _IDClass {
            get {
                return IDClass;
            }
            set {
                // The current ID and the proposed value form the arguments; ID 15 and value 7 give
                // 15, 7.
                string args = (ID+(", "+value));
                // For that example the statement is Select [dbo].[CheckDeviceKvarzIDClass](15, 7).
                int result = db.ExecuteProcedure(("Select [dbo].[CheckDeviceKvarzIDClass]("+(args+")")));
                // Only a positive result updates IDClass; otherwise the old value stays and no
                // error is raised.
                if ((result > 0)) {
                    IDClass = value;
                }
            }
        }
        
        /// <summary>
        /// Same save scheme as the other overrides, with the DeviceKvarz procedure pair; IDClass is
        /// sent from the field, so the _IDClass check does not run here.
        /// </summary>
        public override int WriteToDatabase() {
            int ret = 0;
            string proc = "DeviceKvarz";
            string args = ("@ID = "+(ID+(", @IDClass = "+(IDClass+(", @State = "+(State+(", @ChangeDate = "+(SqlDate(ChangeDate)+(", @CreateDate = "+(SqlDate(CreateDate)+(", @Condition = "+(Condition+(", @ConditionTime = "+(SqlDate(ConditionTime)+(", @Number = "+(Number+(", @IDDevice = "+(IDDevice+(", @Address = "+(Address+(", @DeviceNumber = "+(DeviceNumber+(", @CommCount = "+(CommCount+(", @DeviceDescription = "+(SqlString(DeviceDescription)+(", @SerialNumber = "+(SerialNumber+(", @ProductionDate = "+(SqlDate(ProductionDate)+(", @EventAuding = "+(EventAuding+(", @TestInterval = "+(TestInterval+(", @ProgramSession = "+(ProgramSession+(", @FireSirenStopping = "+(FireSirenStopping+(", @FailOutput = "+(FailOutput+(", @FailAuding = "+(FailAuding+(", @AutoReonset = "+(AutoReonset+(", @AttentionOutput = "+(AttentionOutput+(", @SecuritySession = "+SecuritySession)))))))))))))))))))))))))))))))))))))))))))))));
            // ID 0 gives InsertDeviceKvarz; any other ID gives UpdateDeviceKvarz.
            if ((ID == 0)) {
                proc = ("Insert" + proc);
            }
            else {
                proc = ("Update" + proc);
            }
            // The return code of the procedure is captured in @id and selected as the batch's
            // result.
            ret = db.ExecuteProcedure(((("Declare @id int; Execute @id = [dbo].[" + proc) 
                            + ("] " + (args + "; Select @id")))));
            // ID is left as it was, so a repeated call on an object whose ID is still 0 inserts
            // again.
            return ret;
        }
    }
}
