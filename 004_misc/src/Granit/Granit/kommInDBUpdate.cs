/*
 * Saves one communication module of the current device (the instance's idPribor) from arrModem
 * into two OleDb connections, choosing the path by the type code "GT" (a ModemGSM) or "IP" (a
 * ModemIP). Each path packs the module settings into a fixed-size byte block and writes a МОДЕМ
 * row that holds the block as the ДАННЫЕ parameter, updating the row if one exists for the device
 * and modem type and inserting it if not. It then finds or creates the КАНАЛ rows that belong to
 * that modem and rebuilds the КАНАЛЫ_МОДЕМА links from them. The order matters: old links are
 * deleted first, and the new links need the channel ids found or created just before. Each path
 * ends by writing Journal rows through the archive connection, and toSqlText quotes the text
 * values placed into the channel SQL.
 */
using System.Data.OleDb;
using System.Data;
using System.Text;
using SettingPribors;

namespace SettingPribors
{
	public partial class Granit
	{
		/// <summary>
		/// Builds an SQL text literal by doubling every single quote and wrapping the result in
		/// quotes, so O'Neil becomes 'O''Neil'. Convert.ToString turns a null object into an empty
		/// string, which gives ''.
		/// </summary>
		private static string toSqlText(object value)
		{
			return "'" + System.Convert.ToString(value).Replace("'", "''") + "'";
		}

		/// <summary>
		/// Writes the module at index nummKomm of arrModem to the database when typeKomm is "GT" or
		/// "IP". connIntegr receives the МОДЕМ, КАНАЛ and КАНАЛЫ_МОДЕМА changes and connArchiv
		/// receives the Journal rows. ПРИОРИТЕТ and НОМЕР_МОДЕМА store nummKomm + 1, so index 0 is
		/// saved as 1.
		/// </summary>
		private void kommInDBUpdate( OleDbConnection connIntegr, OleDbConnection connArchiv, int nummKomm, string typeKomm, byte [] b)
		{
			// Any typeKomm other than "GT" or "IP" falls through the switch and writes nothing.
			switch(typeKomm)
			{
				case ("GT"):
					// An empty slot for this module index means there is nothing to save, so the
					// whole GT path is skipped.
					if(arrModem[nummKomm] != null)
					{
						#region GTS

						// The block starts as 323 zero bytes, so every offset this code does not
						// set is stored as 0. The fixed offsets below decide where each setting
						// sits in the ДАННЫЕ column.
						byte [] dataModem = new byte[323];
						System.Text.ASCIIEncoding ascii = new ASCIIEncoding();
						byte [] arr = new byte[15];

						// When no own GTS number is set, _isGTS is forced to 0 on the modem object
						// itself. This changes byte 1, removes the type-1 channel further down and
						// stops idTipModem from becoming 4. Byte 175 is then set from _isGPRS and
						// the two access point names: 0 when _isGPRS is 0, 3 when both names are
						// set, 1 when only the first is set, 2 when only the second is set, and it
						// stays 0 when GPRS is on but both names are empty.
						if(((ModemGSM)arrModem[nummKomm])._nummOwnGTS == "")
							((ModemGSM)arrModem[nummKomm])._isGTS = 0;
						
						//boolean GPRS
						if(((ModemGSM)arrModem[nummKomm])._isGPRS == 0)
							dataModem[175] = 0;
						else if (((ModemGSM)arrModem[nummKomm])._accessPointName1 != "" && ((ModemGSM)arrModem[nummKomm])._accessPointName2 != "")
							dataModem[175] = 3;
						else if (((ModemGSM)arrModem[nummKomm])._accessPointName1 != "" && ((ModemGSM)arrModem[nummKomm])._accessPointName2 == "")
							dataModem[175] = 1;
						else if (((ModemGSM)arrModem[nummKomm])._accessPointName1 == "" && ((ModemGSM)arrModem[nummKomm])._accessPointName2 != "")
							dataModem[175] = 2;

						// Each setting takes a single byte, so the cast keeps only the value's low
						// 8 bits.
						dataModem[174] = (byte)((ModemGSM)arrModem[nummKomm])._timeSwitchSIM;
						dataModem[176] = (byte)((ModemGSM)arrModem[nummKomm])._intervalTestMessage;
						dataModem[177] = (byte)((ModemGSM)arrModem[nummKomm])._periodRepeatMessage;
						dataModem[147] = (byte)((ModemGSM)arrModem[nummKomm])._nummKeyCrypt;
						// Byte 146 comes from the instance field idState rather than from the
						// modem object.
						dataModem[146] = (byte)idState;

						arr = new byte[15];

						// Phone number 7 is written only when its array is non-empty and its first
						// byte is neither 0 nor 0xFF. Otherwise arr stays as 15 zero bytes and the
						// slot at 99 stays zero.
						if(((ModemGSM)arrModem[nummKomm])._numm7.Length != 0 && ((ModemGSM)arrModem[nummKomm])._numm7[0] != 0 && ((ModemGSM)arrModem[nummKomm])._numm7[0] != 0xFF)
						{
							arr = ascii.GetBytes(Func.getStringFromArrBytesPhone(((ModemGSM)arrModem[nummKomm])._numm7));
							// A converted string that is not exactly 15 bytes loses its last byte.
							// For example, 12 ASCII bytes become 11, which are copied to 99..109,
							// and the rest of the slot stays 0.
							if (arr.Length != 15)
								System.Array.Resize(ref arr, (arr.Length - 1));  //Убираем конец строки
						}

						// The copy uses arr.Length, so the number of bytes written at 99 depends
						// on the converted number and not on a fixed slot size.
						System.Array.Copy(arr, 0, dataModem, 99, arr.Length);

						arr = new byte[15];

						// Same rule as number 7, for phone number 8, which goes into the slot
						// starting at 114.
						if(((ModemGSM)arrModem[nummKomm])._numm8.Length != 0 && ((ModemGSM)arrModem[nummKomm])._numm8[0] != 0 && ((ModemGSM)arrModem[nummKomm])._numm8[0] != 0xFF )
						{
							arr = ascii.GetBytes(Func.getStringFromArrBytesPhone(((ModemGSM)arrModem[nummKomm])._numm8));
							if (arr.Length != 15)
								System.Array.Resize(ref arr, (arr.Length - 1));  //Убираем конец строки
						}

						System.Array.Copy(arr, 0, dataModem, 114, arr.Length);

						arr = new byte[2];
						// BitConverter uses the machine byte order, and only the first two bytes
						// are copied. On a little-endian machine a port of 5000 (0x1388) is stored
						// as 0x88, 0x13 at 178..179.
						arr = System.BitConverter.GetBytes( ((ModemGSM)arrModem[nummKomm])._UDPPortLocal );
						System.Array.Copy(arr, 0, dataModem, 178, 2);

						arr = new byte[2];
						// The remote port goes to 180..181 in the same way.
						arr = System.BitConverter.GetBytes( ((ModemGSM)arrModem[nummKomm])._UDPPortRemout );
						System.Array.Copy(arr, 0, dataModem, 180, 2);

						arr = new byte[30];
						// The 30-byte access point field at 182..211 is first filled with 255, so
						// the bytes after the name and its terminator read as 255 and not 0.
						Func.fillArrayByte(arr, 255);
						System.Array.Copy(arr, 0, dataModem, 182, 30);
						// Every "я" character is removed before the ASCII conversion. The name is
						// copied at its own length from 182.
						arr = Func.ToAsciiArray((((ModemGSM)arrModem[nummKomm])._accessPointName1).Replace("я", ""));
						System.Array.Copy(arr, 0, dataModem, 182, arr.Length);
						// A 255 terminator follows the name. For a 10-byte name it lands at 192,
						// and a 30-byte name would put it at 212, which is the first byte of the
						// user name block that is refilled below.
						dataModem[182+arr.Length] = 255;

						arr = new byte[30];
						Func.fillArrayByte(arr, 255);
						System.Array.Copy(arr, 0, dataModem, 252, 30);
						// The second access point name uses the same layout in the 30-byte block
						// 252..281.
						arr = Func.ToAsciiArray((((ModemGSM)arrModem[nummKomm])._accessPointName2).Replace("я", ""));
						System.Array.Copy(arr, 0, dataModem, 252, arr.Length);
						dataModem[252+arr.Length] = 255;

						arr = new byte[20];
						Func.fillArrayByte(arr, 255);
						System.Array.Copy(arr, 0, dataModem, 212, 20);
						// SIM1 user name: a 20-byte block at 212..231 is filled with 255, then the
						// name without "я" and a 255 terminator are written.
						arr = Func.ToAsciiArray((((ModemGSM)arrModem[nummKomm])._userNameSIM1).Replace("я", ""));
						System.Array.Copy(arr, 0, dataModem, 212, arr.Length);
						dataModem[212 + arr.Length] = 255;

						arr = new byte[20];
						Func.fillArrayByte(arr, 255);
						System.Array.Copy(arr, 0, dataModem, 282, 20);
						// SIM2 user name in the 20-byte block 282..301.
						arr = Func.ToAsciiArray((((ModemGSM)arrModem[nummKomm])._userNameSIM2).Replace("я", ""));
						System.Array.Copy(arr, 0, dataModem, 282, arr.Length);
						dataModem[282+arr.Length] = 255;

						arr = new byte[20];
						Func.fillArrayByte(arr, 255);
						System.Array.Copy(arr, 0, dataModem, 232, 20);
						// SIM1 password in the 20-byte block 232..251.
						arr = Func.ToAsciiArray((((ModemGSM)arrModem[nummKomm])._passwordSIM1).Replace("я", ""));
						System.Array.Copy(arr, 0, dataModem, 232, arr.Length);
						dataModem[232 + arr.Length] = 255;

						arr = new byte[20];
						Func.fillArrayByte(arr, 255);
						System.Array.Copy(arr, 0, dataModem, 302, 20);
						// SIM2 password in the 20-byte block 302..321.
						arr = Func.ToAsciiArray((((ModemGSM)arrModem[nummKomm])._passwordSIM2).Replace("я", ""));
						System.Array.Copy(arr, 0, dataModem, 302, arr.Length);
						// A 20-byte SIM2 password puts its terminator at 322, the last index of
						// the 323-byte block.
						dataModem[302+arr.Length] = 255;

						//Категории
						arr = new byte[5];
						// The _nummATS value is copied from 165 at whatever length ToAsciiArray
						// returns.
						arr = Func.ToAsciiArray(((ModemGSM)arrModem[nummKomm])._nummATS);
						System.Array.Copy(arr, 0, dataModem, 165, arr.Length);
						// Bytes 1, 98, 96 and 2 take _isGTS (possibly reset to 0 above), the dial
						// number, the answer wait and the SIM count. After this the block is
						// complete and the database writes begin: the delete just below removes
						// every КАНАЛЫ_МОДЕМА link whose source channel belongs to any type-4
						// modem of this device, so the inserts further down rebuild the links
						// without duplicating them.
						dataModem[1] = (byte)((ModemGSM)arrModem[nummKomm])._isGTS;
						dataModem[98] = (byte)((ModemGSM)arrModem[nummKomm])._dialNumm;
						dataModem[96] = (byte)((ModemGSM)arrModem[nummKomm])._waitAnswer;
						dataModem[2] = (byte)((ModemGSM)arrModem[nummKomm])._countSIM;

						//h. Заносим в список каналов в базу
						Func.getInsertDb(connIntegr, "delete from КАНАЛЫ_МОДЕМА " + 
							" where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in (select КАНАЛ.КОД_КАНАЛА from КАНАЛ " + 
							" inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where " + 
							" КОД_ПРИБОРА = " + idPribor + 
							" and КОД_ТИПА_МОДЕМА = 4)" );

						// One command object carries the parameterised МОДЕМ update or insert, and
						// the other queries go through Func helpers.
						OleDbCommand command = connIntegr.CreateCommand();

						DataView dGrChanal, dChanal;

						// Looks for an existing type-4 modem row for this device. Only the first
						// returned row is used.
						dGrChanal = Func.getSelectDb(connIntegr, "select КОД_МОДЕМА from МОДЕМ" + 
							" where КОД_ПРИБОРА = " + idPribor + 
							" and КОД_ТИПА_МОДЕМА = 4");

						// i ends up holding the modem id that all later channel queries, link
						// inserts and the Journal row use.
						int i = -1;
										
						if (dGrChanal != null && dGrChanal.Count != 0)
						{    //Проверяем а существует ли такая спрака каналов для передачи данных
							// The existing row's id becomes i, and that row is updated in place.
							i = System.Convert.ToInt32(dGrChanal[0][0]);

							// Numeric settings are concatenated into the SQL as numbers, and only
							// the byte block goes in as a parameter. ИДЕНТИФИКАТОР and
							// НОМЕР_МОДЕМА are left as they were, while ПАРОЛЬ is rewritten.
							command.CommandText = "update МОДЕМ set ДАННЫЕ = @Data, ПРИОРИТЕТ = " + (nummKomm + 1) + 
								", ТЕСТ = " + ((ModemGSM)arrModem[nummKomm])._intervalTestMessage +
								", ТЕСТ_ПОВТОР = " + ((ModemGSM)arrModem[nummKomm])._periodRepeatMessage +
								", Page = " + ((ModemGSM)arrModem[nummKomm])._nummKeyCrypt +
								", ПАРОЛЬ = " + ((ModemGSM)arrModem[nummKomm])._identParol + 
								", LocalPort = " + ((ModemGSM)arrModem[nummKomm])._UDPPortLocal + 
								", RemotePort = " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + 
								" where КОД_МОДЕМА = " + i;
							
							// OleDbCommand binds parameters by position, so this single parameter
							// fills the only placeholder, @Data.
							OleDbParameter param = new OleDbParameter("@Data", dataModem);

							//Добавляем параметр в команду
							command.Parameters.Add(param);
							command.ExecuteNonQuery();

						}
						else
						{
							// A new row also stores НОМЕР_МОДЕМА as nummKomm + 1 and _identifKomm
							// as ИДЕНТИФИКАТОР, which the update path does not write.
							command.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, " +
								"ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ИДЕНТИФИКАТОР, ПАРОЛЬ, LocalPort, RemotePort) " +
								"values (" + idPribor + ", 4, @Data, " + 
								(nummKomm + 1) + ", " + 
								((ModemGSM)arrModem[nummKomm])._intervalTestMessage + ", " +
								((ModemGSM)arrModem[nummKomm])._periodRepeatMessage + ", " + 
								((ModemGSM)arrModem[nummKomm])._nummKeyCrypt + ", " + 
								(nummKomm + 1) + ", " + 
								((ModemGSM)arrModem[nummKomm])._identifKomm + ", " + 
								((ModemGSM)arrModem[nummKomm])._identParol + ", " + 
								((ModemGSM)arrModem[nummKomm])._UDPPortLocal + ", " + 
								((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")";
							
							OleDbParameter param = new OleDbParameter("@Data", dataModem);

							//Добавляем параметр в команду
							command.Parameters.Add(param);
							command.ExecuteNonQuery();

							// The new modem's id is taken as the largest КОД_МОДЕМА among this
							// device's modems, and i is set from it.
							dChanal = Func.getSelectDb(connIntegr, "select Max(КОД_МОДЕМА) from МОДЕМ where КОД_ПРИБОРА  = " + idPribor);

							i = System.Convert.ToInt32(dChanal[0][0]);
						} //конец else
						
						// The channel ids stay -1 when the matching channel is not processed:
						// iRadio1 when _countSIM is 0, iRadio2 when _countSIM is below 2, and iGTS
						// when _isGTS is not 1.
						int iRadio1 = -1, iRadio2 = -1, iGTS = -1;

						// Only j = 0 and j = 1 do anything, so a _countSIM above 2 adds no further
						// channels.
						for(int j=0;j < ((ModemGSM)arrModem[nummKomm])._countSIM; j++)
						{
							if(j == 0)
							{
								// SIM1 is the channel of type code 2 with НОМЕР 1 under modem i.
								dChanal = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА from КАНАЛ where " + 
									" КОД_МОДЕМА = " + i + " and КОД_ТИПА_КАНАЛА =2 and НОМЕР = 1");

								// If the channel exists, its id is kept in iRadio1 and its fields
								// are rewritten; otherwise a new channel is inserted.
								if (dChanal != null && dChanal.Count != 0)
								{    //Проверяем а существует ли такой радиоканал
									iRadio1 = System.Convert.ToInt32(dChanal[0][0]);
									
									// The access point and credentials are written only when GPRS
									// is on and the first access point name is set. In every other
									// case only the phone number is written and ЛОГИН and ПАРОЛЬ
									// are cleared, while СОЕДИНЕНИЕ keeps its old value.
									if (((ModemGSM)arrModem[nummKomm])._isGPRS == 0)
									{
										Func.getInsertDb(connIntegr, "update КАНАЛ set ТЕЛЕФОН = " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim1) + ", ЛОГИН = '', ПАРОЛЬ= '' where КОД_КАНАЛА = " + iRadio1);
									}
									else if(((ModemGSM)arrModem[nummKomm])._accessPointName1 != "")
									{
										// All text values pass through toSqlText, so quotes in
										// names or passwords are doubled.
										Func.getInsertDb(connIntegr, "update КАНАЛ set ТЕЛЕФОН = " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim1) + 
											", СОЕДИНЕНИЕ = " + toSqlText(((ModemGSM)arrModem[nummKomm])._accessPointName1) + 
											", ЛОГИН = " + toSqlText(((ModemGSM)arrModem[nummKomm])._userNameSIM1) + 
											", ПАРОЛЬ= " + toSqlText(((ModemGSM)arrModem[nummKomm])._passwordSIM1) + 
											" where КОД_КАНАЛА = " + iRadio1);
									}
									else
									{
										Func.getInsertDb(connIntegr, "update КАНАЛ set ТЕЛЕФОН = " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim1) + ", ЛОГИН = '', ПАРОЛЬ= '' where КОД_КАНАЛА = " + iRadio1);
									}
								}
								else
								{
									// The insert uses the same three cases as the update, but a
									// new row simply leaves СОЕДИНЕНИЕ, ЛОГИН and ПАРОЛЬ unset
									// when they do not apply.
									if (((ModemGSM)arrModem[nummKomm])._isGPRS == 0)
									{
										Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) " + 
											"values (" + i + ", 2, " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim1) + ", 1)");
									}
									else if(((ModemGSM)arrModem[nummKomm])._accessPointName1 != "")
									{
										Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ) " + 
											"values (" + i + ", 2, " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim1) + ", 1, " + toSqlText(((ModemGSM)arrModem[nummKomm])._accessPointName1) + ", " + toSqlText(((ModemGSM)arrModem[nummKomm])._userNameSIM1) + ", " + toSqlText(((ModemGSM)arrModem[nummKomm])._passwordSIM1) + ")");
									}
									else
									{
										Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) " + 
											"values (" + i + ", 2, " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim1) + ", 1)");
									}
									
									// The new channel's id is taken as the largest КОД_КАНАЛА in
									// the whole КАНАЛ table, without a filter on the modem.
									dChanal = Func.getSelectDb(connIntegr, "select Max(КОД_КАНАЛА) from КАНАЛ");

									iRadio1 = System.Convert.ToInt32(dChanal[0][0]);
								}
							}
							else if(j == 1)
							{
								// SIM2 is the type-2 channel with НОМЕР 2, handled like SIM1 but
								// with the second number, access point name, user name and
								// password, and its id goes into iRadio2.
								dChanal = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА from КАНАЛ where " + 
									" КОД_МОДЕМА = " + i + " and КОД_ТИПА_КАНАЛА =2 and НОМЕР = 2");
																
								if (dChanal != null && dChanal.Count != 0)
								{    //Проверяем а существует ли такой радиоканал
									iRadio2 = System.Convert.ToInt32(dChanal[0][0]);
									
									if (((ModemGSM)arrModem[nummKomm])._isGPRS == 0)
									{
										Func.getInsertDb(connIntegr, "update КАНАЛ set ТЕЛЕФОН = " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim2) + ", ЛОГИН = '', ПАРОЛЬ= '' where КОД_КАНАЛА = " + iRadio2);
									}
									else if( ((ModemGSM)arrModem[nummKomm])._accessPointName2 != "")
									{
										Func.getInsertDb(connIntegr, "update КАНАЛ set ТЕЛЕФОН = " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim2) + 
											", СОЕДИНЕНИЕ = " + toSqlText(((ModemGSM)arrModem[nummKomm])._accessPointName2) + 
											", ЛОГИН = " + toSqlText(((ModemGSM)arrModem[nummKomm])._userNameSIM2) + 
											", ПАРОЛЬ= " + toSqlText(((ModemGSM)arrModem[nummKomm])._passwordSIM2) + 
											" where КОД_КАНАЛА = " + iRadio2);
									}
									else
									{
										Func.getInsertDb(connIntegr, "update КАНАЛ set ТЕЛЕФОН = " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim2) + ", ЛОГИН = '', ПАРОЛЬ= '' where КОД_КАНАЛА = " + iRadio2);
									}
									
								}
								else
								{
									if (((ModemGSM)arrModem[nummKomm])._isGPRS == 0)
									{
										Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) " + 
											"values (" + i + ", 2, " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim2) + ", 2)");
									}
									else if( ((ModemGSM)arrModem[nummKomm])._accessPointName2 != "")
									{
										Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР, СОЕДИНЕНИЕ, ЛОГИН, ПАРОЛЬ) " + 
											"values (" + i + ", 2, " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim2) + ", 2, " + 
											toSqlText(((ModemGSM)arrModem[nummKomm])._accessPointName2) + ", " + toSqlText(((ModemGSM)arrModem[nummKomm])._userNameSIM2) + ", " + 
											toSqlText(((ModemGSM)arrModem[nummKomm])._passwordSIM2) + ")");
									}
									else
									{
										Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) " + 
											"values (" + i + ", 2, " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnSim2) + ", 2)");
									}
									// As for SIM1, the id comes from the largest КОД_КАНАЛА in the
									// whole table.
									dChanal = Func.getSelectDb(connIntegr, "select Max(КОД_КАНАЛА) from КАНАЛ");

									iRadio2 = System.Convert.ToInt32(dChanal[0][0]);
								}
							}

						}

						// With _isGTS equal to 1, the type-1 channel of modem i is found or
						// created with the own GTS number, and iGTS holds its id.
						if(((ModemGSM)arrModem[nummKomm])._isGTS == 1)
						{
							dChanal = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА from КАНАЛ where " + 
								" КОД_МОДЕМА = " + i + " and КОД_ТИПА_КАНАЛА = 1");
						   
							if (dChanal != null && dChanal.Count != 0)
							{    //Проверяем а существует ли такой телефонный канал
								iGTS = System.Convert.ToInt32(dChanal[0][0]);
								
								Func.getInsertDb(connIntegr, "update КАНАЛ set ТЕЛЕФОН = " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnGTS) + 
									" where КОД_КАНАЛА = " + iGTS);
							}
							else
							{
								// A new type-1 channel always gets НОМЕР 1.
								Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) " + 
									"values (" + i + ", 1, " + toSqlText(((ModemGSM)arrModem[nummKomm])._nummOwnGTS) + ", 1)");
								
								dChanal = Func.getSelectDb(connIntegr, "select Max(КОД_КАНАЛА) from КАНАЛ");

								iGTS = System.Convert.ToInt32(dChanal[0][0]);
							}
						}
						else
						{
							// With _isGTS not equal to 1, any type-1 channel of modem i is looked
							// up for removal.
							dChanal = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА from КАНАЛ where " + 
																" КОД_МОДЕМА = " + i + " and КОД_ТИПА_КАНАЛА = 1");
						   
							if (dChanal != null && dChanal.Count != 0)
							{    //Проверяем а существует ли такой телефонный канал
								// Only the first returned channel is deleted.
								Func.getInsertDb(connIntegr, "delete from КАНАЛ where КОД_КАНАЛА = " + dChanal[0][0]);
							}
						}

						#region Формируем GTS

						// h is the ПРИОРИТЕТ given to each link. It rises by one per inserted
						// link, so the first link gets 1.
						int h = 1;
						// idTipModem selects the source channel for the links, and the checks
						// below override each other in order. Example: with _isGTS 1, GPRS on, two
						// SIMs and both names set, it goes 4, then 2 (second name with two SIMs),
						// then 1 (first name set), so it ends at 1. With GPRS on, one SIM, only
						// the second name set and _isGTS 0, none of the checks applies and it
						// stays 0, so no links are written.
						int idTipModem = 0;

						if(((ModemGSM)arrModem[nummKomm])._isGTS != 0)
							idTipModem = 4;

						// GSM without GPRS overrides GTS. For example, _isGTS 1 with _isGPRS 0 and
						// one SIM ends at 3.
						if(((ModemGSM)arrModem[nummKomm])._isGPRS == 0 && ((ModemGSM)arrModem[nummKomm])._countSIM != 0)
							idTipModem = 3;

						if(((ModemGSM)arrModem[nummKomm])._isGPRS != 0 && ((ModemGSM)arrModem[nummKomm])._countSIM != 0)
						{
							// GPRS on with both names empty behaves like GSM without GPRS.
							if (((ModemGSM)arrModem[nummKomm])._accessPointName2 == "" && ((ModemGSM)arrModem[nummKomm])._accessPointName1 == "")
								idTipModem = 3;

							// The second access point is chosen only when two SIMs are configured.
							if (((ModemGSM)arrModem[nummKomm])._accessPointName2 != "" && ((ModemGSM)arrModem[nummKomm])._countSIM == 2)
								idTipModem = 2;

							// A set first access point name wins over the second name for a SIM
							// count of 1 or 2.
							if(((ModemGSM)arrModem[nummKomm])._accessPointName1 != "")
								if (((ModemGSM)arrModem[nummKomm])._countSIM == 2 || ((ModemGSM)arrModem[nummKomm])._countSIM == 1)
									idTipModem = 1;
						}
						
						// Type 1 links from the SIM1 channel (iRadio1) to the destinations
						// numm1..numm6 in two passes: first the destinations whose _idCanal is 2,
						// then those whose _idCanal is 255, all with the remote UDP port. Example:
						// numm1 = 255, numm2 = 2 and numm3 = 2 gives numm2 priority 1, numm3
						// priority 2 and numm1 priority 3.
						if(idTipModem == 1)
						{
							h = 1;
							for(int j=0; j<6;j++)
							{
								switch (j)
								{
									case 0:
										// Inside this switch, continue moves on to the next j of
										// the for loop and skips h++. A destination that does not
										// match therefore uses up no priority number.
										if ( ((ModemGSM)arrModem[nummKomm])._numm1._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + h + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 1:
										if ( ((ModemGSM)arrModem[nummKomm])._numm2._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 2:
										if ( ((ModemGSM)arrModem[nummKomm])._numm3._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 3:
										if ( ((ModemGSM)arrModem[nummKomm])._numm4._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 4:
										if ( ((ModemGSM)arrModem[nummKomm])._numm5._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 5:
										if ( ((ModemGSM)arrModem[nummKomm])._numm6._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
								}//конец switch
							}//конец for

							// The second pass continues h from where the first pass stopped, so
							// the 255 destinations always rank after the type-2 ones.
							for(int j=0; j<6;j++)
							{
								switch (j)
								{
									case 0:
										if ( ((ModemGSM)arrModem[nummKomm])._numm1._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 1:
										if ( ((ModemGSM)arrModem[nummKomm])._numm2._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 2:
										if ( ((ModemGSM)arrModem[nummKomm])._numm3._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 3:
										if ( ((ModemGSM)arrModem[nummKomm])._numm4._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 4:
										if ( ((ModemGSM)arrModem[nummKomm])._numm5._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 5:
										if ( ((ModemGSM)arrModem[nummKomm])._numm6._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
								}//конец switch
							}//конец for

						}//конец первого if

						// Same two passes as type 1, but every link starts at the SIM2 channel
						// (iRadio2).
						if(idTipModem == 2)
						{
							h = 1;
							for(int j=0; j<6;j++)
							{
								switch (j)
								{
									case 0:
										if ( ((ModemGSM)arrModem[nummKomm])._numm1._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 1:
										if ( ((ModemGSM)arrModem[nummKomm])._numm2._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 2:
										if ( ((ModemGSM)arrModem[nummKomm])._numm3._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 3:
										if ( ((ModemGSM)arrModem[nummKomm])._numm4._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 4:
										if ( ((ModemGSM)arrModem[nummKomm])._numm5._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 5:
										if ( ((ModemGSM)arrModem[nummKomm])._numm6._idCanal != 2) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
								}//конец switch
							}//конец for

							for(int j=0; j<6;j++)
							{
								switch (j)
								{
									case 0:
										if ( ((ModemGSM)arrModem[nummKomm])._numm1._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 1:
										if ( ((ModemGSM)arrModem[nummKomm])._numm2._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 2:
										if ( ((ModemGSM)arrModem[nummKomm])._numm3._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 3:
										if ( ((ModemGSM)arrModem[nummKomm])._numm4._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 4:
										if ( ((ModemGSM)arrModem[nummKomm])._numm5._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 5:
										if ( ((ModemGSM)arrModem[nummKomm])._numm6._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio2 + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
								}//конец switch
							}//конец for
						}//конец второго if

						// Only destinations whose _idCanal is 255 are linked from iRadio1. h is
						// not reset here, but it still holds its starting value of 1, because only
						// one idTipModem block runs.
						if(idTipModem == 3)
						{
							for(int j=0; j<6;j++)
							{
								switch (j)
								{
									case 0:
										if ( ((ModemGSM)arrModem[nummKomm])._numm1._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 1:
										if ( ((ModemGSM)arrModem[nummKomm])._numm2._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 2:
										if ( ((ModemGSM)arrModem[nummKomm])._numm3._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 3:
										if ( ((ModemGSM)arrModem[nummKomm])._numm4._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 4:
										if ( ((ModemGSM)arrModem[nummKomm])._numm5._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 5:
										if ( ((ModemGSM)arrModem[nummKomm])._numm6._idCanal != 255) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iRadio1 + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
								}//конец switch
							}//конец for

						}//конец третьего if

						// Links from the GTS channel (iGTS) go to the destinations whose _idCanal
						// is 1.
						if(idTipModem == 4)
						{
							h = 1;
							for(int j=0; j<6;j++)
							{
								switch (j)
								{
									case 0:
										if ( ((ModemGSM)arrModem[nummKomm])._numm1._idCanal != 1) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm1._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 1:
										if ( ((ModemGSM)arrModem[nummKomm])._numm2._idCanal != 1) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm2._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 2:
										if ( ((ModemGSM)arrModem[nummKomm])._numm3._idCanal != 1) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm3._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 3:
										if ( ((ModemGSM)arrModem[nummKomm])._numm4._idCanal != 1) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm4._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 4:
										if ( ((ModemGSM)arrModem[nummKomm])._numm5._idCanal != 1) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm5._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
									case 5:
										if ( ((ModemGSM)arrModem[nummKomm])._numm6._idCanal != 1) continue;	//Если нет этого канала, проверяем следующий
											Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
												"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
												"values (" + iGTS + ", " + ((ModemGSM)arrModem[nummKomm])._numm6._idKodCanal + ", " + h + "" + ", " + ((ModemGSM)arrModem[nummKomm])._UDPPortRemout + ")");
										h++;
										break;
								}//конец switch
							}//конец for
						}//конец четвертого
						#endregion
							// One Journal row is written to the archive for the saved modem id.
							if(i != -1)
							{
								Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (3, 6, " + i + ", Now, 'Модем')");
							}
						#endregion

					}//if исмодем
				
					break;
				// The IP path saves a ModemIP as a type-3 modem with a single channel and a single
				// link.
				case ("IP"):
				if(arrModem[nummKomm] != null)
				{
					#region IP
					// This block holds 322 zero bytes, and byte 48 is set to 1 in every case.
					byte [] dataModem = new byte[322];
					dataModem[48] = (byte)1;

					System.Text.ASCIIEncoding ascii = new ASCIIEncoding();
					byte [] arr = new byte[15];

					// The LAN address, mask, gateway and WAN address are written as ASCII strings
					// at 49, 64, 79 and 131. The first three starts are 15 bytes apart, and each
					// string is copied at its own length, so a shorter string leaves the rest of
					// its slot as 0.
					arr = ascii.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._IPAddressLAN));
					System.Array.Copy(arr, 0, dataModem, 49, arr.Length);

					arr = ascii.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._maskNet));
					System.Array.Copy(arr, 0, dataModem, 64, arr.Length);

					arr = new byte[15];
					arr = ascii.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._gateway));
					System.Array.Copy(arr, 0, dataModem, 79, arr.Length);

					arr = new byte[15];
					arr = ascii.GetBytes(Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._IPAddressWAN));
					System.Array.Copy(arr, 0, dataModem, 131, arr.Length);

					arr = new byte[2];
					// The UDP port goes to 94..95 in the BitConverter byte order; on a
					// little-endian machine 5000 becomes 0x88, 0x13.
					arr = System.BitConverter.GetBytes( ((ModemIP)arrModem[nummKomm])._UDPPort );

					System.Array.Copy(arr, 0, dataModem, 94, 2);
					// Bytes 97, 129, 130 and 147 take single-byte casts of the mode, the test
					// interval, the repeat count and the key number.
					dataModem[97] =  (byte)((ModemIP)arrModem[nummKomm])._modePribor;
					dataModem[129] =  (byte)((ModemIP)arrModem[nummKomm])._intervalTestMessage;
					dataModem[130] =  (byte)((ModemIP)arrModem[nummKomm])._countRepeatMessage;

					dataModem[147] = (byte)((ModemIP)arrModem[nummKomm])._nummKeyCrypt;

					// All links from the channels of this device's type-3 modems are removed
					// first, so the single link inserted at the end is not duplicated.
					Func.getInsertDb(connIntegr, "delete from КАНАЛЫ_МОДЕМА " + 
						" where КАНАЛЫ_МОДЕМА.КОД_КАНАЛА_ИСТОЧНИКА in (select КАНАЛ.КОД_КАНАЛА from КАНАЛ " + 
						" inner join МОДЕМ on КАНАЛ.КОД_МОДЕМА = МОДЕМ.КОД_МОДЕМА where " + 
						" КОД_ПРИБОРА = " + idPribor + 
						" and КОД_ТИПА_МОДЕМА = 3)" );
					
					DataView dView;
					int i;
					OleDbCommand command = connIntegr.CreateCommand();

					// Only the first matching type-3 modem row is used.
					dView = Func.getSelectDb(connIntegr, "select КОД_МОДЕМА from МОДЕМ" + 
						" where КОД_ПРИБОРА = " + idPribor + 
						" and КОД_ТИПА_МОДЕМА = 3");
					
					i = -1;
					// A fresh command replaces the one created above, and it carries the @Data
					// parameter.
					command = connIntegr.CreateCommand();

					if (dView != null && dView.Count != 0)
					{    //Проверяем а существует ли такая спрака каналов для передачи данных
						i = System.Convert.ToInt32(dView[0][0]);

						// The update stores _modePribor as ПРИОРИТЕТ, uses the same _UDPPort for
						// both LocalPort and RemotePort, and matches on both the device and the
						// modem id.
						command.CommandText = "update МОДЕМ set ДАННЫЕ = @Data, ПРИОРИТЕТ= " + 
							((ModemIP)arrModem[nummKomm])._modePribor + ", ТЕСТ=" + 
							((ModemIP)arrModem[nummKomm])._intervalTestMessage + ", ТЕСТ_ПОВТОР=" + 
							((ModemIP)arrModem[nummKomm])._countRepeatMessage + ", Page=" + 
							((ModemIP)arrModem[nummKomm])._nummKeyCrypt +  ", LocalPort = " + 
							((ModemIP)arrModem[nummKomm])._UDPPort + ", RemotePort = " + 
							((ModemIP)arrModem[nummKomm])._UDPPort + " where КОД_ПРИБОРА = " + 
							idPribor + " and КОД_МОДЕМА = " + i;
						
						// As in the GT path, the one positional parameter supplies the ДАННЫЕ
						// block.
						OleDbParameter param = new OleDbParameter("@Data", dataModem);
						//Добавляем параметр в команду
						command.Parameters.Add(param);
						command.ExecuteNonQuery();
						// The update path writes a Journal row with 3 here, and another after the
						// channel work below.
						Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (3, 6, " + i + ", Now, 'Модем')");
					}
					else
					{
						// The insert stores nummKomm + 1 as НОМЕР_МОДЕМА and _identifKomm as
						// ИДЕНТИФИКАТОР, and it writes no ПАРОЛЬ.
						command.CommandText = "insert into МОДЕМ(КОД_ПРИБОРА, КОД_ТИПА_МОДЕМА, ДАННЫЕ, " + 
							"ПРИОРИТЕТ, ТЕСТ, ТЕСТ_ПОВТОР, Page, НОМЕР_МОДЕМА, ИДЕНТИФИКАТОР, LocalPort, RemotePort) " + 
							"values (" + idPribor + ", 3, @Data, " + ((ModemIP)arrModem[nummKomm])._modePribor + ", " +
							((ModemIP)arrModem[nummKomm])._intervalTestMessage + ", " +
							((ModemIP)arrModem[nummKomm])._countRepeatMessage	+ ", " +
							((ModemIP)arrModem[nummKomm])._nummKeyCrypt	+ ", " +
							(nummKomm + 1) + ", " + 
							((ModemIP)arrModem[nummKomm])._identifKomm + ", " +
							((ModemIP)arrModem[nummKomm])._UDPPort	+ ", " +
							((ModemIP)arrModem[nummKomm])._UDPPort + ")";
						
						OleDbParameter param = new OleDbParameter("@Data", dataModem);
						//Добавляем параметр в команду
						command.Parameters.Add(param);
						command.ExecuteNonQuery();

						// The new id is the largest КОД_МОДЕМА in the whole МОДЕМ table, not only
						// this device's.
						DataView dView1 = Func.getSelectDb(connIntegr, "select Max(КОД_МОДЕМА) from МОДЕМ");
						
						i= System.Convert.ToInt32(dView1[0][0]);
						// The insert path writes a Journal row with 1, and a row with 3 follows at
						// the end.
						Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (1, 6, " + i + ", Now, 'Модем')");
					}

					int idChanal;
					int iString;

					DataView mView;
					// Any channel of modem i counts, whatever its type, and the first one found
					// becomes the link source.
					mView = Func.getSelectDb(connIntegr, "select КОД_КАНАЛА from КАНАЛ where КОД_МОДЕМА = " + i);

					 iString = 0;

					if (mView != null && mView.Count != 0)
					{    //Проверяем а существует ли такая спрака каналов для передачи данных
						// iString holds the source channel id for the link below.
						iString = System.Convert.ToInt32(mView[0][0]);

						// The update sets ТЕЛЕФОН to the LAN address on every channel of modem i,
						// not only on the one stored in iString.
						Func.getInsertDb(connIntegr, "update КАНАЛ set ТЕЛЕФОН = '" + 
							(Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._IPAddressLAN)) + 
							"' where КОД_МОДЕМА=" + i);
					}
					else
					{
						// This three-argument getInsertDb returns an int, which is used as the new
						// channel's id. The channel gets type code 3 and НОМЕР 1.
						idChanal = Func.getInsertDb(connIntegr, "insert into КАНАЛ(КОД_МОДЕМА, КОД_ТИПА_КАНАЛА, ТЕЛЕФОН, НОМЕР) " + 
							"values (" + i + ", 3, '" + (Func.convertIPArrByteToStrint(((ModemIP)arrModem[nummKomm])._IPAddressLAN)) + "', 1)", "КАНАЛ", "КОД_КАНАЛА");
						iString = idChanal;
					}

					// Exactly one link is added, from the channel to _idDestination, with priority
					// 1 and the modem's UDP port.
					Func.getInsertDb(connIntegr, "insert into КАНАЛЫ_МОДЕМА" + 
						"(КОД_КАНАЛА_ИСТОЧНИКА, КОД_КАНАЛА_ПОЛУЧАТЕЛЯ, ПРИОРИТЕТ, ПОРТ) " + 
						"values (" + iString + ", " + ((ModemIP)arrModem[nummKomm])._idDestination + ", " + 1 + ", " + 
						((ModemIP)arrModem[nummKomm])._UDPPort + ")");


					// The closing Journal row with 3 is written on both the update and the insert
					// path.
					if(i != -1)
					{
						Func.getInsertDb(connArchiv, "insert into Journal(B, D, C, E, G) values (3, 6, " + i + ", Now, 'Модем')");
					}
				#endregion
				}//if исмодем
				// The IP case ends here, and nothing is written for a null slot.
				break;
			}//конец switch
		}
	}
}
