/*
 * Writes one Granit device's configuration into three OLE DB databases. The main connection gets
 * device, block, output, partition, zone, sensor, identifier, key and map rows; the graph
 * connection gets compressed map pictures; the archive connection gets journal rows.
 * createPriborDB looks the device up by its factory number: if none is found it inserts the whole
 * tree, otherwise it updates rows in place, adds missing ones and marks or deletes those the
 * configuration no longer contains. New keys are read back right after each insert, so each child
 * insert must follow the insert of its parent. The method also writes back idPribor, idBlock, the
 * sensors' _idZone and each schema's _idDbShema.
 */
#region Using directives

using Ixtario.Controls;
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SevenZip.Compression.LZMA;
using Encoder = SevenZip.Compression.LZMA.Encoder;
#endregion


namespace SettingPribors
{
	public partial class Granit : Pribor
	{

		#region ISaveCreateDB Members

		/// <summary>
		/// Turns any value into text that can sit inside a quoted SQL literal by doubling each
		/// single quote, so a'b becomes a''b. A null value becomes an empty literal, because
		/// Convert.ToString returns an empty string for null. Numbers concatenated elsewhere in the
		/// method do not pass through here.
		/// </summary>
		private static string sqlText(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		/// <summary>
		/// Returns the device key: either the existing row found by identifPribor or the key of the
		/// newly inserted row. name becomes ХАРАКТЕРИСТИКА. dataSettings supplies the first 432
		/// bytes handed to the command writers and must be at least that long. Nothing here catches
		/// exceptions, so a failing database call or an index into an empty result propagates to
		/// the caller.
		/// </summary>
		public int createPriborDB(string name, OleDbConnection connIntegr, OleDbConnection connGraph, OleDbConnection connArchiv, byte[] dataSettings)
		{
			String sql = "";
			OleDbCommand cmd;
			OleDbParameter prm;
			DataView dv;

			String idBlockTypeDB = "";
			// Picks the block type code from the zone count: 3, 5, 8 and 12 zones give 24, 25, 26
			// and 27. Any other count keeps the initial value, which is still concatenated into
			// the ПРИБОР insert and into the БЛОК insert or update.
			switch (countZone)
			{
				case 3:
					idBlockTypeDB = "24";
					break;
				case 5:
					idBlockTypeDB = "25";
					break;
				case 8:
					idBlockTypeDB = "26";
					break;
				case 12:
					idBlockTypeDB = "27";
					break;
			}

			// Builds the 1204-byte settings blob stored in ПРИБОР.ДАННЫЕ. Only the listed offsets
			// are set; every other byte stays zero. Each value is narrowed with a byte cast, which
			// keeps only its low 8 bits.
			byte[] dataSetting = new byte[1204];
			dataSetting[8] = (byte)(fireZv != 0 ? 0 : 1); // 0 - включено, 1 - выключено
			dataSetting[10] = (byte)autoSet;
			dataSetting[1195] = (byte)numFaultPcn;
			dataSetting[13] = (byte)zv;
			dataSetting[11] = (byte)(fireNoGet != 0 ? 0 : 1); // 0 - включено, 1 - выключено
			dataSetting[1196] = (byte)fault220;
			dataSetting[1197] = (byte)MainNumKomm;
            // Both switch-over times are stored in steps of 30 using integer division: 95 becomes
            // 3 and 29 becomes 0. A quotient above 255 wraps, so 7680 gives 256 and is stored as
            // 0.
            dataSetting[1198] = (byte)(TimeToReserve / 30);
            dataSetting[1199] = (byte)(TimeToMain / 30);

			int ind = 1;
			int idEnterprise = 0;
			// The object's enterprise key is later copied into every partition and zone row. If
			// the object row is missing, it stays 0.
			dv = Func.getSelectDb(connIntegr, "select КОД_ПРЕДПРИЯТИЯ from ОБЪЕКТ where КОД_ОБЪЕКТА = " + nummObj);
			if (dv != null && dv.Count != 0)
				idEnterprise = Convert.ToInt32(dv[0][0]);

			// An existing device matches when it has the same factory number and is not flagged
			// deleted; if several match, the first row returned wins. A result of -1 selects the
			// create branch below.
			dv = Func.getSelectDb(connIntegr, "select КОД_ПРИБОРА from ПРИБОР where ЗАВОДСКОЙ_НОМЕР = '" + sqlText(identifPribor) + "' and УДАЛЕН = false");
			if (dv != null && dv.Count != 0)
				idPribor = Convert.ToInt32(dv[0][0]);
			else
				idPribor = -1;

			if (idPribor == -1)
			{
				// The new device number is one above the current maximum over all devices, deleted
				// ones included. An empty table, where Max is DBNull, gives 1.
				dv = Func.getSelectDb(connIntegr, "select Max(НОМЕР_ПРИБОРА) from ПРИБОР");
				int numPribor = 1;
				if (dv != null && dv.Count != 0 && dv[0][0] != DBNull.Value)
					numPribor = Convert.ToInt32(dv[0][0]) + 1;

				dv = Func.getSelectDb(connIntegr, "select КОД_РМ from ОБЪЕКТ where КОД_ОБЪЕКТА = " + nummObj);
				int idRM = 0;
				if (dv != null && dv.Count != 0)
					idRM = Convert.ToInt32(dv[0][0]);

				cmd = connIntegr.CreateCommand();
				// ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ stores IWork multiplied by 6, so 10 becomes 60.
				// РЕЖИМ is 3 when typeRRPribor is set and 2 otherwise. Only the settings blob is
				// passed as a parameter; every other value is spliced into the text, with strings
				// passed through sqlText.
				cmd.CommandText = "insert into ПРИБОР(КОД_ТП, ХАРАКТЕРИСТИКА, ДАННЫЕ, ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ, ID, ЗАВОДСКОЙ_НОМЕР, ВРЕМЯ_ИЗМЕНЕНИЯ, ВРЕМЯ_ВЫГРУЗКИ, ВРЕМЯ_ПРОГРАММИРОВАНИЯ, РЕЖИМ, НОМЕР_ПРИБОРА, КОД_РМ, PermanentTest, ЗАПИСЬ, ConfigCode, PermitCode, IDExternal) values (" +
					idBlockTypeDB + ", '" + sqlText(name) + "', @Data, " + IWork * 6 + ", " + idProg + ", " + identifPribor + ", Now, Now, Now, " + (typeRRPribor ? 3 : 2) +
					", " + numPribor + ", " + idRM + ", " + IWorkDisarmed + ", " + configState + ", " + configCode + ", " + permitCode + ", '" + sqlText(_IDExternal) + "')";
				// OLE DB binds parameters by position, so this single parameter fills the only
				// @Data marker in the statement.
				prm = new OleDbParameter("@Data", OleDbType.VarBinary);
				prm.Value = dataSetting;
				cmd.Parameters.Add(prm);
				cmd.ExecuteNonQuery();

				// The new device key is taken as the largest КОД_ПРИБОРА, so this read has to come
				// straight after the insert to pick up the row just written.
				dv = Func.getSelectDb(connIntegr, "Select Max(КОД_ПРИБОРА) from ПРИБОР");
				idPribor = Convert.ToInt32(dv[0][0]);

				// Each new device gets exactly one block, numbered 1. Its key is read back by
				// device key into the idBlock field, which every later partition, zone and output
				// row refers to.
				Func.getInsertDb(connIntegr, "insert into БЛОК(КОД_ПРИБОРА, КОД_ТБ, КОД_ОБЪЕКТА, НОМЕР_БЛОКА) values (" + idPribor + ", " + idBlockTypeDB + ", " + nummObj + ", 1)");
				dv = Func.getSelectDb(connIntegr, "Select КОД_БЛОКА from БЛОК where КОД_ПРИБОРА = " + idPribor);
				idBlock = Convert.ToInt32(dv[0][0]);
				// Writes a journal row for the new device in the archive database. The same row
				// shape, with 10 and a map key, is written for each new map.
				Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (1, 2, " + idPribor + ", Now, 'Прибор')");

				// Creates three output rows: type 1 number 1 with pcn1mode, type 1 number 2 with
				// pcn2mode, and type 8 number 0 with pcn3. The update branch finds them again by
				// these same type and number pairs.
				Func.getInsertDb(connIntegr, "insert into ВЫХОД(КОД_ПРИБОРА, КОД_БЛОКА, КОД_ТИПА_ВЫХОДА, НОМЕР_ВЫХОДА, КОД_РЕЖИМА) values (" +
					idPribor + ", " + idBlock + ", 1, 1, " + pcn1mode + ")");
				Func.getInsertDb(connIntegr, "insert into ВЫХОД(КОД_ПРИБОРА, КОД_БЛОКА, КОД_ТИПА_ВЫХОДА, НОМЕР_ВЫХОДА, КОД_РЕЖИМА) values (" +
					idPribor + ", " + idBlock + ", 1, 2, " + pcn2mode + ")");
				Func.getInsertDb(connIntegr, "insert into ВЫХОД(КОД_ПРИБОРА, КОД_БЛОКА, КОД_ТИПА_ВЫХОДА, НОМЕР_ВЫХОДА, КОД_РЕЖИМА) values (" +
					idPribor + ", " + idBlock + ", 8, 0, " + pcn3 + ")");

				// Zones are numbered from 1 in arrLineIn order. The same counter links sensors to
				// zones through RR._nummLine.
				ind = 1;
				foreach (LinesIN p in arrLineIn)
				{
					Int32 idPartition = 0;
					// Builds the 9-byte blob for ЗОНА.ДАННЫЕ for each line. _delSet is written at
					// both offset 1 and offset 6, and offsets 5 and 7 stay zero.
					byte[] dataLineIn = new byte[9];
					dataLineIn[0] = (byte)p._mode;
					dataLineIn[1] = (byte)p._delSet;
					dataLineIn[2] = (byte)p._silent;
					dataLineIn[3] = (byte)p._delSir;
					dataLineIn[4] = (byte)p._numPcnFault;
					dataLineIn[6] = (byte)p._delSet;
					dataLineIn[8] = (byte)p._delSirZv;
					// Проверка наличия раздела. Если нет раздела в таблице, то добваляем
					DataView dvPart = Func.getSelectDb(connIntegr, "select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_РАЗДЕЛА = " + p._partition);

					// Reuses this device's partition with the line's number if it exists;
					// otherwise inserts one and takes the key the insert helper returns. Several
					// lines with the same partition number therefore share one partition row.
					if (dvPart != null && dvPart.Count != 0)
						idPartition = Convert.ToInt32(dvPart[0][0]);
					else
						idPartition = Func.getInsertDb(connIntegr,
							"insert into РАЗДЕЛ(КОД_ПРИБОРА, КОД_БЛОКА, НОМЕР_РАЗДЕЛА, НАИМЕНОВАНИЕ, КОД_ОБЪЕКТА, КОД_ПРЕДПРИЯТИЯ) values (" +
							idPribor + ", " + idBlock + ", " + p._partition + ", 'Раздел № " + p._partition + "', " + nummObj + ", " + idEnterprise + ")", "РАЗДЕЛ", "КОД_РАЗДЕЛА");

					// Тип зоны 2- индивидуальная, 4 - шлейф
					int typeZoneDB = 0;
					// Line types other than 0, 1 and 4 keep zone type 0.
					if (p._typeLine == 0) // Охранная
						typeZoneDB = 2;
					else if (p._typeLine == 1) // Пожарная
						typeZoneDB = 1;
					else if (p._typeLine == 4) // Охранно-Пожарная
						typeZoneDB = 4;

					cmd = connIntegr.CreateCommand();
					cmd.CommandText = "insert into ЗОНА(КОД_ПРИБОРА, КОД_БЛОКА, КОД_РАЗДЕЛА, КОД_ТЗ, НОМЕР_ЗОНЫ, ХАРАКТЕРИСТИКА, ДАННЫЕ, КРУГЛОСУТОЧНАЯ, КОД_ОБЪЕКТА, КОД_ПРЕДПРИЯТИЯ) values (" +
						idPribor + ", " + idBlock + ", " + idPartition + "," + typeZoneDB + ", " + ind + ", '', @Data, " + p._notm +
						", " + nummObj + ", " + idEnterprise + ")";
					// The parameter type is inferred from the byte array; as above, the parameter
					// is bound by position.
					prm = new OleDbParameter("@Data", dataLineIn);
					cmd.Parameters.Add(prm);
					cmd.ExecuteNonQuery();

					// The zone just inserted is taken as the largest zone key in the whole table,
					// and every sensor of this line is attached to it.
					DataView dvZone = Func.getSelectDb(connIntegr, "select Max(КОД_ЗОНЫ) from ЗОНА");
					// The delegate captures ind, but FindAll runs immediately, so it sees the
					// current zone number. On the third line, for example, only RR entries with
					// _nummLine 3 are selected.
					List<RR> list = arrRR.FindAll(delegate(RR r) { return r._nummLine == ind; });

					foreach (RR rr in list)
					{
						// RR entries with _typeDevice -1 get no sensor row. For the rest, the
						// sensor number is the RR address, and the zone key is also stored back
						// into rr._idZone.
						if (rr._typeDevice != -1)
						{
							sql = "insert into ДАТЧИК(КОД_ТИПА_ДАТЧИКА, КОД_ЗОНЫ, НОМЕР_ДАТЧИКА, КОД_ПРИБОРА) values (" +
								rr._typeDevice + ", " + dvZone[0][0].ToString() + ", " + rr._addressDevice + ", " + idPribor + ")";
							Func.getInsertDb(connIntegr, sql);
							rr._idZone = Convert.ToInt32(dvZone[0][0]);
						}
					}
					ind++;
				}

				// Keys are counted from 0, and the stored НОМЕР_КЛЮЧА is ind + 1. The counter
				// advances for every key, including keys skipped because _tma is -1, so key
				// numbers keep their position in arrKey.
				ind = 0;
				foreach (Key k in arrKey)
				{
					Int32 idKey = -1;
					if (k._tma != -1)
					{
						string tmkl = "";
						// For key types other than 3, all X characters are removed from the code
						// and XX is put in front, so X12X34 becomes XX1234. Type 3 keeps the code
						// as is. Lookups compare the last 14 characters of ИДЕНТИФИКАТОР with tmkl
						// after its X characters are removed.
						if (k._typeKey != 3)
							tmkl = "XX" + k._tmk.Replace("X", "");
						else
							tmkl = k._tmk;

						// Опреелим тип ТМ-идентификатора
						Int32 typeTM = 0;
						// Sets the identifier type. Key type 2 gives 2 when the code ends in 01
						// and 1 otherwise; types 3 and 5 give themselves; any other type gives 0.
						// For type 2, a code shorter than two characters makes Substring throw.
						switch (k._typeKey)
						{
							case 2:
								string tm = k._tmk.Substring(k._tmk.Length - 2, 2);
								if (tm == "01")
									typeTM = 2;
								else
									typeTM = 1;
								break;
							case 3:
								typeTM = 3;
								break;
							case 5:
								typeTM = 5;
								break;
						}

						DataView dvPerson = Func.getSelectDb(connIntegr, "select КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ПРЕДПРИЯТИЯ from ПЕРСОНАЛ where КОД_ПЕРСОНАЛА =" + k._idPerson);
						DataView dvIdent = Func.getSelectDb(connIntegr, "select КОД_ИДЕНТИФИКАТОРА  from ИДЕНТИФИКАТОР where right(ИДЕНТИФИКАТОР, 14) ='" + sqlText(tmkl.Replace("X", "")) + "'");

						// An existing identifier with the same last 14 characters is revived by
						// setting УДАЛЕН and СТАТУС to 0, and it keeps its owner. Only missing
						// identifiers are created.
						if (dvIdent != null && dvIdent.Count != 0)
						{
							Func.getUpdatеDb(connIntegr, "update ИДЕНТИФИКАТОР set УДАЛЕН = 0, СТАТУС = 0 where КОД_ИДЕНТИФИКАТОРА = " + dvIdent[0]["КОД_ИДЕНТИФИКАТОРА"].ToString());
						}
						else
						{
							// The next identifier number is one above the maximum among
							// non-deleted identifiers. The as int? cast gives null when the
							// maximum is DBNull, and Convert.ToInt32(null) returns 0, so an empty
							// table starts at 1.
							dv = Func.getSelectDb(connIntegr, "select Max(НОМЕР_ИДЕНТИФИКАТОРА)  from ИДЕНТИФИКАТОР where УДАЛЕН = false");
							if (dvPerson != null && dvPerson.Count != 0)
							{
								// With a matching staff row, the identifier is stored as the key's
								// raw code with the person's subdivision, enterprise and status 1.
								// Without one (the else branch), it is stored as tmkl with person
								// 1 and status 0.
								sql = "insert into ИДЕНТИФИКАТОР(ИДЕНТИФИКАТОР, КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ПРЕДПРИЯТИЯ, КОД_ПЕРСОНАЛА, СТАТУС, НОМЕР_ИДЕНТИФИКАТОРА, КОД_ТИПА_ИДЕНТИФИКАТОРА) values ('" +
								sqlText(k._tmk) + "', " + dvPerson[0]["КОД_ПОДРАЗДЕЛЕНИЯ"] + ", " + dvPerson[0]["КОД_ПРЕДПРИЯТИЯ"] + ", " + k._idPerson + ", 1, " + (Convert.ToInt32(dv[0][0] as int?) + 1) + ", " + typeTM + ")";
								Func.getInsertDb(connIntegr, sql);
							}
							else
							{
								sql = "insert into ИДЕНТИФИКАТОР(ИДЕНТИФИКАТОР, КОД_ПЕРСОНАЛА, СТАТУС, НОМЕР_ИДЕНТИФИКАТОРА, КОД_ТИПА_ИДЕНТИФИКАТОРА) values ('" +
								sqlText(tmkl) + "', 1, 0, " + (Convert.ToInt32(dv[0][0] as int?) + 1) + ", " + typeTM + ")";
								Func.getInsertDb(connIntegr, sql);
							}

							// After the insert, the new identifier key is read back as the largest
							// key whose last 14 characters match.
							dvIdent = Func.getSelectDb(connIntegr, "select Max(КОД_ИДЕНТИФИКАТОРА) from ИДЕНТИФИКАТОР where right(ИДЕНТИФИКАТОР, 14) ='" + sqlText(tmkl.Replace("X", "")) + "'");
						}

						// Falls back to identifier key 1 when the lookup returned DBNull. An empty
						// result here would throw on dvIdent[0].
						idKey = 1;
						if (dvIdent[0][0] != DBNull.Value)
							idKey = Convert.ToInt32(dvIdent[0][0]);

						//Тип события постановки и снятия с охраны сформированными кодами
						Int32 typeSN = 0;
						// Sets the key type stored in КОД_ТИПА_КЛЮЧА: _tma values 1, 2, 126 and 5
						// give 2, 4, 1 and 5, and any other value gives 0.
						switch (k._tma)
						{
							case 1:
								typeSN = 2;
								break;
							case 2:
								typeSN = 4;
								break;
							case 126:
								typeSN = 1;
								break;
							case 5:
								typeSN = 5;
								break;
						}
						// The key's ДАННЫЕ blob is two zero bytes.
						byte[] dataKey = new byte[2];
						cmd = connIntegr.CreateCommand();
						cmd.CommandText = "insert into КЛЮЧИ(КОД_ПРИБОРА, КОД_ИДЕНТИФИКАТОРА, КОД_ТИПА_КЛЮЧА, НОМЕР_КЛЮЧА, ХАРАКТЕРИСТИКА, ДАННЫЕ) values (" +
							idPribor + ", '" + idKey + "', " + typeSN + ", " + (ind + 1) + ", '" + sqlText(k._def) + "', @Data)";
						prm = new OleDbParameter("@Data", OleDbType.VarBinary);
						prm.Value = dataKey;
						cmd.Parameters.Add(prm);
						cmd.ExecuteNonQuery();

						// A key is linked to a partition only when some input line has _mode equal
						// to the key's _idMode. The partition with the key's number is created
						// first if it is missing.
						List<LinesIN> lst = arrLineIn.FindAll(delegate(LinesIN li) { return li._mode == k._idMode; });

						if (lst != null && lst.Count != 0)
						{
							dv = Func.getSelectDb(connIntegr, "select Count(*) from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_РАЗДЕЛА = " + k._partition);
							if (Convert.ToInt32(dv[0][0]) == 0)
							{
								sql = "insert into РАЗДЕЛ(КОД_ПРИБОРА, КОД_БЛОКА, НОМЕР_РАЗДЕЛА, НАИМЕНОВАНИЕ, КОД_ОБЪЕКТА, КОД_ПРЕДПРИЯТИЯ) values (" +
								idPribor + ", " + idBlock + ", " + k._partition + ", 'Раздел № " + k._partition + "', " + nummObj + ", " + idEnterprise + ")";
								Func.getInsertDb(connIntegr, sql);
							}

							DataView dvPart = Func.getSelectDb(connIntegr, "select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " +
							idPribor + " and НОМЕР_РАЗДЕЛА =" + k._partition);
							// The key to link is taken as the largest key in КЛЮЧИ, which is the
							// one inserted just above.
							DataView dvKey = Func.getSelectDb(connIntegr, "select Max(КОД_КЛЮЧА) from КЛЮЧИ");
							if (dvPart != null && dvPart.Count != 0 && k._tma != -1 && dvKey[0][0] != DBNull.Value)
							{
								Func.getInsertDb(connIntegr, "insert into [Р-К](КОД_РАЗДЕЛА, КОД_КЛЮЧА) values (" +
									Convert.ToInt32(dvPart[0][0]) + ", " + Convert.ToInt32(dvKey[0][0]) + ")");
							}
						}
					}
					ind++;
				}

				// Fills in partition 0. The device's nonzero partition numbers are read in
				// ascending order and the loop body runs once. If the smallest number is 1,
				// nothing changes; otherwise partitions numbered 0 become 1. So numbers 1, 2 leave
				// partition 0 alone, numbers 2, 3 turn it into partition 1, and a device with no
				// nonzero partitions also gets 1.
				DataView dv2 = Func.getSelectDb(connIntegr, "select НОМЕР_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_РАЗДЕЛА <> 0 order by НОМЕР_РАЗДЕЛА");
				if (dv2 != null && dv2.Count != 0)
				{
					for (int e = 1; e <= dv2.Count; ++e)
					{
						if (e == Convert.ToInt32(dv2[e - 1]["НОМЕР_РАЗДЕЛА"]))
							break;
						Func.getInsertDb(connIntegr, "update РАЗДЕЛ set НОМЕР_РАЗДЕЛА = " + (e) + ", НАИМЕНОВАНИЕ = 'Раздел № " + e + "' where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_РАЗДЕЛА = 0");
						break;
					}
				}
				else
					Func.getInsertDb(connIntegr, "update РАЗДЕЛ set НОМЕР_РАЗДЕЛА = 1, НАИМЕНОВАНИЕ = 'Раздел № 1' where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_РАЗДЕЛА = 0");

				//Создание событий и команд в БД 
				byte[] dataComm = new byte[432];
				// Each command set gets its own fresh copy of the first 432 bytes of dataSettings,
				// so the two calls never share a buffer. Index 0 goes with komm1 and index 1 with
				// komm2.
				Array.Copy(dataSettings, 0, dataComm, 0, 432);
				kommInDB(connIntegr, connArchiv, 0, this.komm1, dataComm);
				dataComm = new byte[432];
				Array.Copy(dataSettings, 0, dataComm, 0, 432);
				kommInDB(connIntegr, connArchiv, 1, this.komm2, dataComm);

				// Finds maps holding elements that refer to this device. Each IIf pairs an element
				// type with the table it points into: 34 with the device, 29 with a zone, 33 with
				// a partition, and 1–5 and 36 with a sensor's zone. For the matching type, the
				// joined row must belong to idPribor; for other types, any joined row with a
				// positive device key satisfies that clause.
				sql = "SELECT DISTINCT ЭЛЕМЕНТЫ_КАРТЫ.КОД_КАРТЫ as idMap FROM ((((ЭЛЕМЕНТЫ_КАРТЫ LEFT JOIN РАЗДЕЛ ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = РАЗДЕЛ.КОД_РАЗДЕЛА) LEFT JOIN ЗОНА ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = ЗОНА.КОД_ЗОНЫ) LEFT JOIN ДАТЧИК ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = ДАТЧИК.КОД_ДАТЧИКА) LEFT JOIN ПРИБОР ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = ПРИБОР.КОД_ПРИБОРА) LEFT JOIN ЗОНА AS ЗОНА_1 ON ДАТЧИК.КОД_ЗОНЫ = ЗОНА_1.КОД_ЗОНЫ WHERE IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА]=34,[ПРИБОР].[КОД_ПРИБОРА]=" +
					idPribor + ",[ПРИБОР].[КОД_ПРИБОРА]>0) OR IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА]=29,[ЗОНА].[КОД_ПРИБОРА]=" +
					idPribor + ",[ЗОНА].[КОД_ПРИБОРА]>0)  OR IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА]=33,[РАЗДЕЛ]![КОД_ПРИБОРА]=" +
					idPribor + ",[РАЗДЕЛ]![КОД_ПРИБОРА]>0)  OR IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА] IN (1,2,3,4,5,36),[ЗОНА_1]![КОД_ПРИБОРА]=" +
					idPribor + ",[ЗОНА_1]![КОД_ПРИБОРА]>0)";
				DataView dvMaps = Func.getSelectDb(connIntegr, sql);
				// A map found above whose key matches no schema's _idDbShema is deleted from
				// КАРТЫ_ОБЪЕКТОВ. In this branch only the map row is removed.
				foreach (DataRowView drv in dvMaps)
				{
					List<GShema> listShema = arrGraphShema.FindAll(delegate(GShema g) { return g._idDbShema == Convert.ToInt32(drv["idMap"]); });
					if (listShema == null || listShema.Count == 0)
						Func.getUpdatеDb(connIntegr, "delete * from КАРТЫ_ОБЪЕКТОВ where КОД_КАРТЫ = " + Convert.ToInt32(drv["idMap"]));
				}

				foreach (GShema gs in arrGraphShema)
				{
					// Compresses _byteGraph with an LZMA encoder at default settings; the -1 sizes
					// mean the lengths are not given in advance. The Picture row stores the BMP
					// bytes, the compressed bytes and the serialized schema.
					Encoder encoder = new Encoder();
					MemoryStream inStream = new MemoryStream(gs._byteGraph);
					MemoryStream outStream = new MemoryStream();
					encoder.Code(inStream, outStream, -1L, -1L, null);

					cmd = connGraph.CreateCommand();
					// The three parameters are added in the same order as their markers, because
					// OLE DB binds them by position.
					cmd.CommandText = "insert into [Picture] (Data, Pressed, [Schema]) values (@DataD, @DataP, @SchemaD)";
					prm = new OleDbParameter("@DataD", gs.getArrByteBMP());
					cmd.Parameters.Add(prm);
					prm = new OleDbParameter("@DataP", outStream.ToArray());
					cmd.Parameters.Add(prm);
					prm = new OleDbParameter("@SchemaD", Func.Serializ(gs._shema));
					cmd.Parameters.Add(prm);
					cmd.ExecuteNonQuery();

					// The new picture key is the largest IdPicture. The map row points at it and
					// is tied to the object through [К-О]. Its key is written into gs._idDbShema
					// so the schema counts as stored.
					DataView dvPic = Func.getSelectDb(connGraph, "select Max(IdPicture) from Picture");
					int idMap = Func.getInsertDb(connIntegr, "insert into КАРТЫ_ОБЪЕКТОВ(НАИМЕНОВАНИЕ, ХАРАКТЕРИСТИКА, IdPicture, ВРЕМЯ_ИЗМЕНЕНИЯ) values ('" +
						sqlText(gs._nameShema) + "', '" + sqlText(gs._nameShema) + "', " + dvPic[0][0].ToString() + ", Now)", "КАРТЫ_ОБЪЕКТОВ", "КОД_КАРТЫ");
					Func.getInsertDb(connIntegr, "insert into [К-О](КОД_КАРТЫ, КОД_ОБЪЕКТА) values (" + idMap + ", " + nummObj + ")");
					gs._idDbShema = idMap;

					DataView dvRelay = new DataView(gs._shema.TableRelayElements);
					// Reads the map width and height as 16-bit integers from bytes 0–1 and 2–3 of
					// ArrMap; they later divide the element coordinates. A zero size yields an
					// infinite or NaN coordinate.
					int widthMap = BitConverter.ToInt16(gs._shema.ArrMap, 0);
					int heightMap = BitConverter.ToInt16(gs._shema.ArrMap, 2);
					foreach (DataRowView drvEl in dvRelay)
					{
						int idElement = 0;
						listIdEllXY elXY = null;
						DataView dvNum = null;
						DataView dvRef;
						float xPoint, yPoint;
						// Binds each relay element of the schema by its class: 28 to the sensor
						// whose number equals IdExamle, 2 to the device itself, 4 to the zone
						// numbered IdExamle + 1, and 3 to the partition numbered IdExamle + 1.
						// Schema indexes start at 0, while zone and partition numbers start at 1.
						// Other classes add nothing.
						switch (Convert.ToInt32(drvEl["IdClassOfExamle"]))
						{
							case 28:
								dvRef = Func.getSelectDb(connIntegr, "select КОД_ДАТЧИКА from ЗОНА inner join ДАТЧИК on ДАТЧИК.КОД_ЗОНЫ = ЗОНА.КОД_ЗОНЫ where ЗОНА.КОД_ПРИБОРА = " +
									idPribor + " and НОМЕР_ДАТЧИКА = " + drvEl["IdExamle"].ToString());
								// Element numbers within a map count up from 1. IIf turns the Max
								// of an empty map into 0, so the first element gets 1, and a map
								// whose largest number is 5 gets 6. If no sensor matched, dvRef[0]
								// throws.
								dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + idMap);
								if (dvNum != null && dvNum.Count != 0)
								{
									sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
									idMap + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + dvRef[0]["КОД_ДАТЧИКА"].ToString() +
									", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
									idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
									if (gs._shema._listEll != null)
									{
										// The point is found by IdElement. An element with no
										// matching entry, or a schema with no point list, gets an
										// element row but no ТОЧКА row.
										elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
										if (elXY != null)
										{
											// Coordinates are stored as fractions of the map size,
											// so x 150 on a 600-wide map gives 0.25.
											// float.ToString follows the current culture, and
											// replacing the dot with a comma makes a dot-based
											// culture write 0,25 as well.
											xPoint = (float)elXY._x / (float)widthMap;
											yPoint = (float)elXY._y / (float)heightMap;
											sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
											", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
											Func.getInsertDb(connIntegr, sql);
										}
									}
								}
								break;
							// Class 2 points at the device row itself, so no lookup is needed.
							case 2:
								dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + idMap);
								if (dvNum != null && dvNum.Count != 0)
								{
									sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
									idMap + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + idPribor +
									", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
									idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
									if (gs._shema._listEll != null)
									{
										elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
										if (elXY != null)
										{
											xPoint = (float)elXY._x / (float)widthMap;
											yPoint = (float)elXY._y / (float)heightMap;
											sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
											", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
											Func.getInsertDb(connIntegr, sql);
										}
									}
								}
								break;
							case 4:
								dvRef = Func.getSelectDb(connIntegr, "select КОД_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_ЗОНЫ = " + (Convert.ToInt32(drvEl["IdExamle"]) + 1));
								dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + idMap);
								if (dvNum != null && dvNum.Count != 0)
								{
									sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
									idMap + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + dvRef[0]["КОД_ЗОНЫ"].ToString() +
									", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
									idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
									if (gs._shema._listEll != null)
									{
										elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
										if (elXY != null)
										{
											xPoint = (float)elXY._x / (float)widthMap;
											yPoint = (float)elXY._y / (float)heightMap;
											sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
											", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
											Func.getInsertDb(connIntegr, sql);
										}
									}
								}
								break;
							case 3:
								dvRef = Func.getSelectDb(connIntegr, "select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_РАЗДЕЛА = " + (Convert.ToInt32(drvEl["IdExamle"]) + 1));
								dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + idMap);
								if (dvNum != null && dvNum.Count != 0)
								{
									sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
									idMap + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + dvRef[0]["КОД_РАЗДЕЛА"].ToString() +
									", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
									idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
									if (gs._shema._listEll != null)
									{
										elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
										if (elXY != null)
										{
											xPoint = (float)elXY._x / (float)widthMap;
											yPoint = (float)elXY._y / (float)heightMap;
											sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
											", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
											Func.getInsertDb(connIntegr, sql);
										}
									}
								}
								break;
						}
					}
					// Writes a journal row in the archive for the new map, with 10 in D and the
					// map key in C.
					Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (1, 10, " + idMap + ", Now, 'Карта')");
				}
			}
			else
			{
				// Rewrites the existing device row from the current settings. НОМЕР_ПРИБОРА and
				// КОД_РМ are not in this update, so they keep their stored values.
				cmd = connIntegr.CreateCommand();
				cmd.CommandText = "update ПРИБОР set ХАРАКТЕРИСТИКА = '" + sqlText(name) + "', ДАННЫЕ = @Data, ИНТЕРВАЛ_ТЕСТОВЫХ_СООБЩЕНИЙ = " + IWork * 6 +
					", ID = " + idProg + ", ЗАВОДСКОЙ_НОМЕР= " + identifPribor +
					", ВРЕМЯ_ИЗМЕНЕНИЯ = Now, ВРЕМЯ_ВЫГРУЗКИ = Now, ВРЕМЯ_ПРОГРАММИРОВАНИЯ = Now, РЕЖИМ =  " + (typeRRPribor ? 3 : 2) +
					", PermanentTest = " + IWorkDisarmed + ", ЗАПИСЬ = " + configState + ", ConfigCode = " + configCode + ", PermitCode = " + permitCode +
					", IDExternal = '" + sqlText(_IDExternal) + "' where КОД_ПРИБОРА = " + idPribor;
				prm = new OleDbParameter("@Data", OleDbType.VarBinary);
				prm.Value = dataSetting;
				cmd.Parameters.Add(prm);
				cmd.ExecuteNonQuery();

				// Updates the device's block row and reloads its key into idBlock; if several
				// block rows exist, the first one returned is used.
				Func.getInsertDb(connIntegr, "update БЛОК set КОД_ТБ = " + idBlockTypeDB + ", КОД_ОБЪЕКТА = " + nummObj + " where КОД_ПРИБОРА = " + idPribor);
				dv = Func.getSelectDb(connIntegr, "Select КОД_БЛОКА from БЛОК where КОД_ПРИБОРА = " + idPribor);
				idBlock = Convert.ToInt32(dv[0][0]);

				// Outputs are found by the same type and number pairs used when they were
				// inserted. An output row that does not exist is not recreated.
				Func.getInsertDb(connIntegr, "update ВЫХОД set КОД_РЕЖИМА=" + pcn1mode + " where КОД_ПРИБОРА=" + idPribor + " and КОД_БЛОКА=" + idBlock + " and НОМЕР_ВЫХОДА=1 and КОД_ТИПА_ВЫХОДА=1");
				Func.getInsertDb(connIntegr, "update ВЫХОД set КОД_РЕЖИМА=" + pcn2mode + " where КОД_ПРИБОРА=" + idPribor + " and КОД_БЛОКА=" + idBlock + " and НОМЕР_ВЫХОДА=2 and КОД_ТИПА_ВЫХОДА=1");
				Func.getInsertDb(connIntegr, "update ВЫХОД set КОД_РЕЖИМА=" + pcn3 + " where КОД_ПРИБОРА=" + idPribor + " and КОД_БЛОКА=" + idBlock + " and НОМЕР_ВЫХОДА=0 and КОД_ТИПА_ВЫХОДА=8");

				ind = 1;
				foreach (LinesIN p in arrLineIn)
				{
					byte[] dataLineIn = new byte[9];
					dataLineIn[0] = (byte)p._mode;
					dataLineIn[1] = (byte)p._delSet;
					dataLineIn[2] = (byte)p._silent;
					dataLineIn[3] = (byte)p._delSir;
					dataLineIn[4] = (byte)p._numPcnFault;
					dataLineIn[6] = (byte)p._delSet;
					dataLineIn[8] = (byte)p._delSirZv;
					Int32 idPartition = -1;
					// Проверка наличия раздела. Если нет раздела в таблице, то добваляем
					DataView dvPart = Func.getSelectDb(connIntegr, "select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_РАЗДЕЛА = " + p._partition);

					// A missing partition is inserted and its key read back as the table's largest
					// КОД_РАЗДЕЛА.
					if (dvPart != null && dvPart.Count != 0)
						idPartition = Convert.ToInt32(dvPart[0][0]);
					else
					{
						Func.getInsertDb(connIntegr,
							"insert into РАЗДЕЛ(КОД_ПРИБОРА, КОД_БЛОКА, НОМЕР_РАЗДЕЛА, КОД_ОБЪЕКТА, КОД_ПРЕДПРИЯТИЯ, НАИМЕНОВАНИЕ) values (" +
							idPribor + ", " + idBlock + ", " + p._partition + ", " + nummObj + ", " + idEnterprise + ", 'Раздел № " + p._partition + "')");
						dvPart = Func.getSelectDb(connIntegr, "select Max(КОД_РАЗДЕЛА) from РАЗДЕЛ");
						idPartition = Convert.ToInt32(dvPart[0][0]);
					}

					// Тип зоны 2- индивидуальная, 4 - шлейф
					int typeZoneDB = 0;
					if (p._typeLine == 0) // Охранная
						typeZoneDB = 2;
					else if (p._typeLine == 1) // Пожарная
						typeZoneDB = 1;
					else if (p._typeLine == 4) // Охранно-Пожарная
						typeZoneDB = 4;

					// Zones are matched by device and by the line's 1-based position. The zone row
					// for each position must already exist, because dvZone[0][0] is read for every
					// sensor that is rewritten or inserted.
					cmd = connIntegr.CreateCommand();
					cmd.CommandText = "update ЗОНА set КОД_РАЗДЕЛА = " + idPartition + ", КОД_ТЗ= " + typeZoneDB + ", ДАННЫЕ = @Data, КРУГЛОСУТОЧНАЯ = " + p._notm +
						", КОД_ОБЪЕКТА = " + nummObj + ", КОД_ПРЕДПРИЯТИЯ = " + idEnterprise + " where " +
						"КОД_ПРИБОРА = " + idPribor + " and НОМЕР_ЗОНЫ = " + ind;
					prm = new OleDbParameter("@Data", OleDbType.VarBinary);
					prm.Value = dataLineIn;
					cmd.Parameters.Add(prm);
					cmd.ExecuteNonQuery();

					DataView dvZone = Func.getSelectDb(connIntegr, "select КОД_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_ЗОНЫ = " + ind);
					List<RR> list = arrRR.FindAll(delegate(RR r) { return r._nummLine == ind; });

					foreach (RR rr in list)
					{
						// Reconciles each RR entry with the sensor of the same number on this
						// device. Type -1 deletes the sensor and the map elements pointing at it.
						// A different type, compared after converting the stored one, rewrites the
						// row. No sensor plus a real type inserts one. An unchanged type leaves it
						// alone. Only a rewrite sets rr._idZone here.
						DataView dvSensor = Func.getSelectDb(connIntegr, "select КОД_ДАТЧИКА, КОД_ТИПА_ДАТЧИКА from ДАТЧИК where НОМЕР_ДАТЧИКА = " +
							rr._addressDevice + " and КОД_ПРИБОРА = " + idPribor);
						if (dvSensor != null && dvSensor.Count != 0 && rr._typeDevice == -1)
						{
							Func.getInsertDb(connIntegr, "delete from ДАТЧИК where КОД_ДАТЧИКА = " + Convert.ToInt32(dvSensor[0]["КОД_ДАТЧИКА"]));
							Func.getInsertDb(connIntegr, "delete from ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА = " + Convert.ToInt32(dvSensor[0]["КОД_ДАТЧИКА"]));
						}
						else if (dvSensor != null && dvSensor.Count != 0 && rr._typeDevice != -1)
						{
							if (rr._typeDevice != Func.convertTypeDeviceRaldadorOfConf(Convert.ToInt32(dvSensor[0]["КОД_ТИПА_ДАТЧИКА"])))
							{
								sql = "update ДАТЧИК set КОД_ТИПА_ДАТЧИКА = " + rr._typeDevice +
									",  КОД_ЗОНЫ= " + dvZone[0][0].ToString() + ",  НОМЕР_ДАТЧИКА= " + rr._addressDevice + ",  КОД_ПРИБОРА= " + idPribor +
									" where КОД_ДАТЧИКА = " + Convert.ToInt32(dvSensor[0]["КОД_ДАТЧИКА"]);
								Func.getUpdatеDb(connIntegr, sql);
								rr._idZone = Convert.ToInt32(dvZone[0][0]);
							}
						}
						else if (dvSensor == null || dvSensor.Count == 0)
						{
							if (rr._typeDevice != -1)
							{
								sql = "insert into ДАТЧИК(КОД_ТИПА_ДАТЧИКА, КОД_ЗОНЫ, НОМЕР_ДАТЧИКА, КОД_ПРИБОРА) values (" +
									rr._typeDevice + ", " + dvZone[0][0].ToString() + ", " + rr._addressDevice + ", " + idPribor + ")";
								Func.getInsertDb(connIntegr, sql);
							}
						}
					}
					ind++;
				}

				// Partitions still used by some input line are marked not deleted and the rest are
				// marked deleted; each also gets the current object and enterprise keys. No row is
				// removed from РАЗДЕЛ here.
				DataView dvPartitions = Func.getSelectDb(connIntegr, "select КОД_РАЗДЕЛА, НОМЕР_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor);
				foreach (DataRowView drvPart in dvPartitions)
				{
					List<LinesIN> lstLines = arrLineIn.FindAll(delegate(LinesIN li) { return li._partition == Convert.ToInt32(drvPart["НОМЕР_РАЗДЕЛА"]); });
					Func.getUpdatеDb(connIntegr, "update РАЗДЕЛ set УДАЛЕН = " + (lstLines.Count != 0 ? 0 : 1) + ", КОД_ОБЪЕКТА = " + nummObj +
						", КОД_ПРЕДПРИЯТИЯ = " + idEnterprise + " where КОД_РАЗДЕЛА = " + Convert.ToInt32(drvPart["КОД_РАЗДЕЛА"]));
				}

				// First flags every key of the device as deleted; each key kept in arrKey is
				// revived by its update below. Keys whose entry has _tma -1, or whose number lies
				// beyond the end of arrKey, stay flagged.
				Func.getUpdatеDb(connIntegr, "update КЛЮЧИ set УДАЛЕН = true where КОД_ПРИБОРА = " + idPribor);

				ind = 0;
				foreach (Key k in arrKey)
				{
					Int32 idKey = -1;
					if (k._tma != -1)
					{
						string tmkl = "";
						if (k._typeKey != 3)
							tmkl = "XX" + k._tmk.Replace("X", "");
						else
							tmkl = k._tmk;

						// Опреелим тип ТМ-идентификатора
						Int32 typeTM = 0;
						switch (k._typeKey)
						{
							case 2:
								string tm = k._tmk.Substring(k._tmk.Length - 2, 2);
								if (tm == "01")
									typeTM = 2;
								else
									typeTM = 1;
								break;
							case 3:
								typeTM = 3;
								break;
							case 5:
								typeTM = 5;
								break;
						}

						DataView dvPerson = Func.getSelectDb(connIntegr, "select КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ПРЕДПРИЯТИЯ from ПЕРСОНАЛ where КОД_ПЕРСОНАЛА =" + k._idPerson);
						DataView dvIdent = Func.getSelectDb(connIntegr, "select КОД_ИДЕНТИФИКАТОРА  from ИДЕНТИФИКАТОР where right(ИДЕНТИФИКАТОР, 14) ='" + sqlText(tmkl.Replace("X", "")) + "'");

						// An existing identifier is reassigned to the key's person when the staff
						// row exists. Otherwise it is detached, with subdivision and enterprise
						// set to 0 and person to 1. Both paths revive it by clearing УДАЛЕН.
						if (dvIdent != null && dvIdent.Count != 0)
						{
							if (dvPerson != null && dvPerson.Count != 0)
							{
								sql = "update ИДЕНТИФИКАТОР set КОД_ПОДРАЗДЕЛЕНИЯ = " + dvPerson[0]["КОД_ПОДРАЗДЕЛЕНИЯ"] + ", УДАЛЕН = 0, КОД_ПРЕДПРИЯТИЯ = " +
									dvPerson[0]["КОД_ПРЕДПРИЯТИЯ"] + ", КОД_ПЕРСОНАЛА = " + k._idPerson + ", СТАТУС = 1 where КОД_ИДЕНТИФИКАТОРА=" + dvIdent[0][0];
								Func.getInsertDb(connIntegr, sql);
							}
							else
								Func.getInsertDb(connIntegr, "update ИДЕНТИФИКАТОР set КОД_ПОДРАЗДЕЛЕНИЯ = 0, КОД_ПРЕДПРИЯТИЯ = 0, КОД_ПЕРСОНАЛА = 1, УДАЛЕН = 0 where КОД_ИДЕНТИФИКАТОРА=" + dvIdent[0][0]);
						}
						else
						{
							// New identifiers are stored as tmkl in both cases, without
							// НОМЕР_ИДЕНТИФИКАТОРА. Status 1 is set only when the staff row
							// exists.
							if (dvPerson != null && dvPerson.Count != 0)
							{
								sql = "insert into ИДЕНТИФИКАТОР(ИДЕНТИФИКАТОР, КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ПРЕДПРИЯТИЯ, КОД_ПЕРСОНАЛА, КОД_ТИПА_ИДЕНТИФИКАТОРА, СТАТУС) values ('" +
								sqlText(tmkl) + "', " + dvPerson[0]["КОД_ПОДРАЗДЕЛЕНИЯ"] + ", " + dvPerson[0]["КОД_ПРЕДПРИЯТИЯ"] + ", " + k._idPerson + ", " + typeTM + ", 1)";
								Func.getInsertDb(connIntegr, sql);
							}
							else
							{
								sql = "insert into ИДЕНТИФИКАТОР(ИДЕНТИФИКАТОР, КОД_ПОДРАЗДЕЛЕНИЯ, КОД_ПРЕДПРИЯТИЯ, КОД_ПЕРСОНАЛА, КОД_ТИПА_ИДЕНТИФИКАТОРА) values ('" +
								sqlText(tmkl) + "', 0, 0, 1, " + typeTM + ")";
								Func.getInsertDb(connIntegr, sql);
							}

							dvIdent = Func.getSelectDb(connIntegr, "select Max(КОД_ИДЕНТИФИКАТОРА) from ИДЕНТИФИКАТОР where right(ИДЕНТИФИКАТОР, 14) ='" + sqlText(tmkl.Replace("X", "")) + "'");
						}
						// Takes the identifier key straight from the lookup. A DBNull maximum
						// would make Convert.ToInt32 throw.
						idKey = Convert.ToInt32(dvIdent[0][0]);

						//Тип события постановки и снятия с охраны сформированными кодами
						Int32 typeSN = 0;
						switch (k._tma)
						{
							case 1:
								typeSN = 2;
								break;
							case 2:
								typeSN = 4;
								break;
							case 126:
								typeSN = 1;
								break;
							case 5:
								typeSN = 5;
								break;
						}

						// The partition key stays 0 when the key's partition is -1. Otherwise the
						// partition is found or created; a created one gets no object or
						// enterprise keys.
						Int32 idPartition = 0;
						if (k._partition != -1)
						{
							DataView dvPart = Func.getSelectDb(connIntegr, "select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " +
							idPribor + " and НОМЕР_РАЗДЕЛА =" + k._partition);

							if (dvPart == null || dvPart.Count == 0)
							{
								sql = "insert into РАЗДЕЛ(КОД_ПРИБОРА, КОД_БЛОКА, НОМЕР_РАЗДЕЛА, НАИМЕНОВАНИЕ) values (" +
								idPribor + ", " + idBlock + ", " + k._partition + ", 'Раздел № " + k._partition + "')";
								idPartition = Func.getInsertDb(connIntegr, sql, "РАЗДЕЛ", "КОД_РАЗДЕЛА");
							}
							else
								idPartition = Convert.ToInt32(dvPart[0][0]);
						}

						// Matches the key row by its position number ind + 1 within the device. A
						// match is updated and revived; no match means a new row is inserted.
						DataView dvKey = Func.getSelectDb(connIntegr, "select КОД_КЛЮЧА from КЛЮЧИ where НОМЕР_КЛЮЧА = " + (ind + 1) + " and КОД_ПРИБОРА = " + idPribor);
						Int32 idKeyDB = -1;
						if (dvKey != null && dvKey.Count != 0)
						{
							idKeyDB = Convert.ToInt32(dvKey[0][0]);
							Func.getUpdatеDb(connIntegr, "update КЛЮЧИ set КОД_ИДЕНТИФИКАТОРА = '" + idKey + "', КОД_ТИПА_КЛЮЧА = " + typeSN +
								", ХАРАКТЕРИСТИКА = '" + sqlText(k._def) + "', УДАЛЕН = false where КОД_КЛЮЧА = " + idKeyDB);
							// Maintains the key's partition link in [Р-К]. With a partition, the
							// first link row is repointed or a new one is added. With partition
							// -1, an existing link is deleted.
							DataView dvLink = Func.getSelectDb(connIntegr, "select КОД_ЗАПИСИ from [Р-К] inner join КЛЮЧИ on КЛЮЧИ.КОД_КЛЮЧА = [Р-К].КОД_КЛЮЧА where КЛЮЧИ.КОД_КЛЮЧА = " +
								idKeyDB + " and КЛЮЧИ.КОД_ПРИБОРА = " + idPribor);
							if (k._partition != -1)
							{
								if (dvLink != null && dvLink.Count != 0)
									Func.getUpdatеDb(connIntegr, "update [Р-К] set КОД_РАЗДЕЛА = " + idPartition + " where КОД_ЗАПИСИ = " + Convert.ToInt32(dvLink[0][0]));
								else
									Func.getInsertDb(connIntegr, "insert into [Р-К](КОД_РАЗДЕЛА, КОД_КЛЮЧА) values (" + idPartition + ", " + idKeyDB + ")");
							}
							else if (dvLink != null && dvLink.Count != 0)
								Func.getInsertDb(connIntegr, "delete from [Р-К] where КОД_ЗАПИСИ = " + Convert.ToInt32(dvLink[0][0]));
						}
						else
						{
							sql = "insert into КЛЮЧИ(КОД_ПРИБОРА, КОД_ИДЕНТИФИКАТОРА, КОД_ТИПА_КЛЮЧА, НОМЕР_КЛЮЧА, ХАРАКТЕРИСТИКА) values (" +
								idPribor + ", '" + idKey + "', " + typeSN + ", " + (ind + 1) + ", '" + sqlText(k._def) + "')";
							Func.getInsertDb(connIntegr, sql);
							// Reads the new key back as the table's largest key and links it to
							// idPartition, which is 0 when the key has no partition.
							dvKey = Func.getSelectDb(connIntegr, "select Max(КОД_КЛЮЧА) from КЛЮЧИ");
							idKeyDB = Convert.ToInt32(dvKey[0][0]);
							Func.getInsertDb(connIntegr, "insert into [Р-К](КОД_РАЗДЕЛА, КОД_КЛЮЧА) values (" + idPartition + ", " + idKeyDB + ")");
						}
					}
					ind++;
				}

				//Создание событий и команд в БД 
				byte[] dataComm = new byte[432];
				Array.Copy(dataSettings, 0, dataComm, 0, 432);
				// Splits dataSettings the same way as the create branch, but passes the buffers to
				// kommInDBUpdate.
				kommInDBUpdate(connIntegr, connArchiv, 0, this.komm1, dataComm);
				dataComm = new byte[432];
				Array.Copy(dataSettings, 0, dataComm, 0, 432);
				kommInDBUpdate(connIntegr, connArchiv, 1, this.komm2, dataComm);

				sql = "SELECT DISTINCT ЭЛЕМЕНТЫ_КАРТЫ.КОД_КАРТЫ as idMap FROM ((((ЭЛЕМЕНТЫ_КАРТЫ LEFT JOIN РАЗДЕЛ ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = РАЗДЕЛ.КОД_РАЗДЕЛА) LEFT JOIN ЗОНА ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = ЗОНА.КОД_ЗОНЫ) LEFT JOIN ДАТЧИК ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = ДАТЧИК.КОД_ДАТЧИКА) LEFT JOIN ПРИБОР ON ЭЛЕМЕНТЫ_КАРТЫ.ССЫЛКА = ПРИБОР.КОД_ПРИБОРА) LEFT JOIN ЗОНА AS ЗОНА_1 ON ДАТЧИК.КОД_ЗОНЫ = ЗОНА_1.КОД_ЗОНЫ WHERE IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА]=34,[ПРИБОР].[КОД_ПРИБОРА]=" +
					idPribor + ",[ПРИБОР].[КОД_ПРИБОРА]>0) OR IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА]=29,[ЗОНА].[КОД_ПРИБОРА]=" +
					idPribor + ",[ЗОНА].[КОД_ПРИБОРА]>0)  OR IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА]=33,[РАЗДЕЛ]![КОД_ПРИБОРА]=" +
					idPribor + ",[РАЗДЕЛ]![КОД_ПРИБОРА]>0)  OR IIf([ЭЛЕМЕНТЫ_КАРТЫ]![КОД_ТИПА_ЭЛЕМЕНТА] IN (1,2,3,4,5,36),[ЗОНА_1]![КОД_ПРИБОРА]=" +
					idPribor + ",[ЗОНА_1]![КОД_ПРИБОРА]>0)";
				DataView dvMaps = Func.getSelectDb(connIntegr, sql);
				// Stale maps lose both their map row and all their element rows.
				foreach (DataRowView drv in dvMaps)
				{
					List<GShema> listShema = arrGraphShema.FindAll(delegate(GShema g) { return g._idDbShema == Convert.ToInt32(drv["idMap"]); });
					if (listShema == null || listShema.Count == 0)
					{
						Func.getUpdatеDb(connIntegr, "delete * from КАРТЫ_ОБЪЕКТОВ where КОД_КАРТЫ = " + Convert.ToInt32(drv["idMap"]));
						Func.getUpdatеDb(connIntegr, "delete * from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + Convert.ToInt32(drv["idMap"]));
					}
				}

				foreach (GShema gs in arrGraphShema)
				{
					// _idDbShema -1 marks a schema with no stored map yet; it gets a new picture
					// and map as in the create branch. Any other value names the stored map, whose
					// picture is overwritten in place.
					if (gs._idDbShema == -1)
					{
						Encoder encoder = new Encoder();
						MemoryStream inStream = new MemoryStream(gs._byteGraph);
						MemoryStream outStream = new MemoryStream();
						encoder.Code(inStream, outStream, -1L, -1L, null);

						cmd = connGraph.CreateCommand();
						cmd.CommandText = "insert into [Picture] (Data, Pressed, [Schema]) values (@DataD, @DataP, @SchemaD)";
						prm = new OleDbParameter("@DataD", gs.getArrByteBMP());
						cmd.Parameters.Add(prm);
						prm = new OleDbParameter("@DataP", outStream.ToArray());
						cmd.Parameters.Add(prm);
						prm = new OleDbParameter("@SchemaD", Func.Serializ(gs._shema));
						cmd.Parameters.Add(prm);
						cmd.ExecuteNonQuery();

						DataView dvPic = Func.getSelectDb(connGraph, "select Max(IdPicture) from Picture");
						int idMap = Func.getInsertDb(connIntegr, "insert into КАРТЫ_ОБЪЕКТОВ(НАИМЕНОВАНИЕ, ХАРАКТЕРИСТИКА, IdPicture, ВРЕМЯ_ИЗМЕНЕНИЯ) values ('" +
							sqlText(gs._nameShema) + "', '" + sqlText(gs._nameShema) + "', " + dvPic[0][0].ToString() + ", Now)", "КАРТЫ_ОБЪЕКТОВ", "КОД_КАРТЫ");
						Func.getInsertDb(connIntegr, "insert into [К-О](КОД_КАРТЫ, КОД_ОБЪЕКТА) values (" + idMap + ", " + nummObj + ")");
						gs._idDbShema = idMap;

						// Before the schema's elements are written, removes this map's element
						// rows pointing at this device's zones (type 29), sensors (types 1–7 and
						// 36), partitions (33) or the device itself (34). Elements of other
						// devices on the same map stay.
						Func.getUpdatеDb(connIntegr, "delete * from ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА in (select КОД_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = " + idPribor + ") AND КОД_ТИПА_ЭЛЕМЕНТА = 29 and КОД_КАРТЫ = " + idMap);
						Func.getUpdatеDb(connIntegr, "delete * from ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА in (select КОД_ДАТЧИКА from ДАТЧИК where КОД_ПРИБОРА = " + idPribor + ") AND КОД_ТИПА_ЭЛЕМЕНТА in (1, 2, 3, 4, 5, 6, 7, 36) and КОД_КАРТЫ = " + idMap);
						Func.getUpdatеDb(connIntegr, "delete * from ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА in (select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor + ") AND КОД_ТИПА_ЭЛЕМЕНТА = 33 and КОД_КАРТЫ = " + idMap);
						Func.getUpdatеDb(connIntegr, "delete * from ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА in (select КОД_ПРИБОРА from ПРИБОР where КОД_ПРИБОРА = " + idPribor + ") AND КОД_ТИПА_ЭЛЕМЕНТА = 34 and КОД_КАРТЫ = " + idMap);

						DataView dvRelay = new DataView(gs._shema.TableRelayElements);
						int widthMap = BitConverter.ToInt16(gs._shema.ArrMap, 0);
						int heightMap = BitConverter.ToInt16(gs._shema.ArrMap, 2);
						foreach (DataRowView drvEl in dvRelay)
						{
							int idElement = 0;
							listIdEllXY elXY = null;
							DataView dvNum = null;
							DataView dvRef;
							float xPoint, yPoint;
							switch (Convert.ToInt32(drvEl["IdClassOfExamle"]))
							{
								case 28:
									dvRef = Func.getSelectDb(connIntegr, "select КОД_ДАТЧИКА from ЗОНА inner join ДАТЧИК on ДАТЧИК.КОД_ЗОНЫ = ЗОНА.КОД_ЗОНЫ where ЗОНА.КОД_ПРИБОРА = " +
										idPribor + " and НОМЕР_ДАТЧИКА = " + drvEl["IdExamle"].ToString());
									dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + idMap);
									if (dvNum != null && dvNum.Count != 0)
									{
										sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
										idMap + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + dvRef[0]["КОД_ДАТЧИКА"].ToString() +
										", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
										idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
										if (gs._shema._listEll != null)
										{
											elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
											if (elXY != null)
											{
												xPoint = (float)elXY._x / (float)widthMap;
												yPoint = (float)elXY._y / (float)heightMap;
												sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
												", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
												Func.getInsertDb(connIntegr, sql);
											}
										}
									}
									break;
								case 2:
									dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + idMap);
									if (dvNum != null && dvNum.Count != 0)
									{
										sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
										idMap + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + idPribor +
										", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
										idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
										if (gs._shema._listEll != null)
										{
											elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
											if (elXY != null)
											{
												xPoint = (float)elXY._x / (float)widthMap;
												yPoint = (float)elXY._y / (float)heightMap;
												sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
												", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
												Func.getInsertDb(connIntegr, sql);
											}
										}
									}
									break;
								case 4:
									dvRef = Func.getSelectDb(connIntegr, "select КОД_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_ЗОНЫ = " + (Convert.ToInt32(drvEl["IdExamle"]) + 1));
									dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + idMap);
									if (dvNum != null && dvNum.Count != 0)
									{
										sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
										idMap + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + dvRef[0]["КОД_ЗОНЫ"].ToString() +
										", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
										idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
										if (gs._shema._listEll != null)
										{
											elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
											if (elXY != null)
											{
												xPoint = (float)elXY._x / (float)widthMap;
												yPoint = (float)elXY._y / (float)heightMap;
												sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
												", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
												Func.getInsertDb(connIntegr, sql);
											}
										}
									}
									break;
								case 3:
									dvRef = Func.getSelectDb(connIntegr, "select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_РАЗДЕЛА = " + (Convert.ToInt32(drvEl["IdExamle"]) + 1));
									dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + idMap);
									if (dvNum != null && dvNum.Count != 0)
									{
										sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
										idMap + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + dvRef[0]["КОД_РАЗДЕЛА"].ToString() +
										", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
										idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
										if (gs._shema._listEll != null)
										{
											elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
											if (elXY != null)
											{
												xPoint = (float)elXY._x / (float)widthMap;
												yPoint = (float)elXY._y / (float)heightMap;
												sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
												", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
												Func.getInsertDb(connIntegr, sql);
											}
										}
									}
									break;
							}
						}
						Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (1, 10, " + idMap + ", Now, 'Карта')");
					}
					else
					{
						// For an existing map, looks up the picture key through КАРТЫ_ОБЪЕКТОВ and
						// overwrites the Picture row with the new BMP, compressed data and schema.
						// The map row itself, including its name, is not changed.
						Encoder encoder = new Encoder();
						MemoryStream inStream = new MemoryStream(gs._byteGraph);
						MemoryStream outStream = new MemoryStream();
						encoder.Code(inStream, outStream, -1L, -1L, null);

						DataView dvPic = Func.getSelectDb(connIntegr, "select IdPicture from КАРТЫ_ОБЪЕКТОВ where КОД_КАРТЫ = " + gs._idDbShema);
						cmd = connGraph.CreateCommand();
						cmd.CommandText = "update [Picture] set Data = @DataD, Pressed = @DataP, [Schema] = @SchemaD where IdPicture = " + dvPic[0]["IdPicture"];
						prm = new OleDbParameter("@DataD", gs.getArrByteBMP());
						cmd.Parameters.Add(prm);
						prm = new OleDbParameter("@DataP", outStream.ToArray());
						cmd.Parameters.Add(prm);
						prm = new OleDbParameter("@SchemaD", Func.Serializ(gs._shema));
						cmd.Parameters.Add(prm);
						cmd.ExecuteNonQuery();

						// Removes this device's elements as for a new map, so the loop below
						// rebuilds them from the current schema instead of adding duplicates.
						Func.getUpdatеDb(connIntegr, "delete * from ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА in (select КОД_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = " + idPribor + ") AND КОД_ТИПА_ЭЛЕМЕНТА = 29 and КОД_КАРТЫ = " + gs._idDbShema);
						Func.getUpdatеDb(connIntegr, "delete * from ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА in (select КОД_ДАТЧИКА from ДАТЧИК where КОД_ПРИБОРА = " + idPribor + ") AND КОД_ТИПА_ЭЛЕМЕНТА in (1, 2, 3, 4, 5, 6, 7, 36) and КОД_КАРТЫ = " + gs._idDbShema);
						Func.getUpdatеDb(connIntegr, "delete * from ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА in (select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor + ") AND КОД_ТИПА_ЭЛЕМЕНТА = 33 and КОД_КАРТЫ = " + gs._idDbShema);
						Func.getUpdatеDb(connIntegr, "delete * from ЭЛЕМЕНТЫ_КАРТЫ where ССЫЛКА in (select КОД_ПРИБОРА from ПРИБОР where КОД_ПРИБОРА = " + idPribor + ") AND КОД_ТИПА_ЭЛЕМЕНТА = 34 and КОД_КАРТЫ = " + gs._idDbShema);

						DataView dvRelay = new DataView(gs._shema.TableRelayElements);
						int widthMap = BitConverter.ToInt16(gs._shema.ArrMap, 0);
						int heightMap = BitConverter.ToInt16(gs._shema.ArrMap, 2);
						foreach (DataRowView drvEl in dvRelay)
						{
							int idElement = 0;
							listIdEllXY elXY = null;
							DataView dvNum = null;
							DataView dvRef;
							float xPoint, yPoint;
							switch (Convert.ToInt32(drvEl["IdClassOfExamle"]))
							{
								case 28:
									dvRef = Func.getSelectDb(connIntegr, "select КОД_ДАТЧИКА from ЗОНА inner join ДАТЧИК on ДАТЧИК.КОД_ЗОНЫ = ЗОНА.КОД_ЗОНЫ where ЗОНА.КОД_ПРИБОРА = " +
										idPribor + " and НОМЕР_ДАТЧИКА = " + drvEl["IdExamle"].ToString());
									dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + gs._idDbShema);
									if (dvNum != null && dvNum.Count != 0)
									{
										sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
										gs._idDbShema + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + dvRef[0]["КОД_ДАТЧИКА"].ToString() +
										", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
										idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
										if (gs._shema._listEll != null)
										{
											elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
											if (elXY != null)
											{
												xPoint = (float)elXY._x / (float)widthMap;
												yPoint = (float)elXY._y / (float)heightMap;
												sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
												", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
												Func.getInsertDb(connIntegr, sql);
											}
										}
									}
									break;
								case 2:
									dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + gs._idDbShema);
									if (dvNum != null && dvNum.Count != 0)
									{
										sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
										gs._idDbShema + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + idPribor +
										", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
										idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
										if (gs._shema._listEll != null)
										{
											elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
											if (elXY != null)
											{
												xPoint = (float)elXY._x / (float)widthMap;
												yPoint = (float)elXY._y / (float)heightMap;
												sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
												", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
												Func.getInsertDb(connIntegr, sql);
											}
										}
									}
									break;
								case 4:
									dvRef = Func.getSelectDb(connIntegr, "select КОД_ЗОНЫ from ЗОНА where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_ЗОНЫ = " + (Convert.ToInt32(drvEl["IdExamle"]) + 1));
									dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + gs._idDbShema);
									if (dvNum != null && dvNum.Count != 0)
									{
										sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
										gs._idDbShema + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + dvRef[0]["КОД_ЗОНЫ"].ToString() +
										", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
										idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
										if (gs._shema._listEll != null)
										{
											elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
											if (elXY != null)
											{
												xPoint = (float)elXY._x / (float)widthMap;
												yPoint = (float)elXY._y / (float)heightMap;
												sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
												", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
												Func.getInsertDb(connIntegr, sql);
											}
										}
									}
									break;
								case 3:
									dvRef = Func.getSelectDb(connIntegr, "select КОД_РАЗДЕЛА from РАЗДЕЛ where КОД_ПРИБОРА = " + idPribor + " and НОМЕР_РАЗДЕЛА = " + (Convert.ToInt32(drvEl["IdExamle"]) + 1));
									dvNum = Func.getSelectDb(connIntegr, "select IIf(Max(НОМЕР)>0,Max(НОМЕР),0) from ЭЛЕМЕНТЫ_КАРТЫ where КОД_КАРТЫ = " + gs._idDbShema);
									if (dvNum != null && dvNum.Count != 0)
									{
										sql = "insert into ЭЛЕМЕНТЫ_КАРТЫ(КОД_КАРТЫ, КОД_ТИПА_ЭЛЕМЕНТА, ССЫЛКА, НОМЕР) values (" +
										gs._idDbShema + ", " + Func.convertTypeDeviceConfOfRaldador(Convert.ToInt32(drvEl["IdClassOfElement"])) + ", " + dvRef[0]["КОД_РАЗДЕЛА"].ToString() +
										", " + (Convert.ToInt32(dvNum[0][0]) + 1) + ")";
										idElement = Func.getInsertDb(connIntegr, sql, "ЭЛЕМЕНТЫ_КАРТЫ", "КОД_ЭЛЕМЕНТА");
										if (gs._shema._listEll != null)
										{
											elXY = gs._shema._listEll.Find(delegate(listIdEllXY el) { return el._idEll == Convert.ToInt32(drvEl["IdElement"]); });
											if (elXY != null)
											{
												xPoint = (float)elXY._x / (float)widthMap;
												yPoint = (float)elXY._y / (float)heightMap;
												sql = "insert into ТОЧКА(КОД_ЭЛЕМЕНТА, НОМЕР, X, Y) values (" + idElement +
												", 0 , '" + xPoint.ToString().Replace(".", ",") + "', '" + yPoint.ToString().Replace(".", ",") + "')";
												Func.getInsertDb(connIntegr, sql);
											}
										}
									}
									break;
							}
						}
						// The map journal row here carries 3 in B instead of 1.
						Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (3, 10, " + gs._idDbShema + ", Now, 'Карта')");
					}
				}
				// Writes one journal row for the updated device, with 3 in B and 2 in D.
				Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (3, 2, " + idPribor + ", Now, 'Прибор')");
			}

			// Returns the key found at the start or assigned by the insert; it also stays in the
			// idPribor field.
			return idPribor;
		}

		#endregion
	}
}
