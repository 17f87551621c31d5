/*
 * Handles the access keys of one device, keeping pribor._arrKey and the DGVKey grid in step. Keys
 * can be added from raw bytes, deleted through checkboxes or the selected row, and searched for
 * with a red highlight. Key records also move between the dataSettings byte image and the
 * KeyAttribute and KeyParamm tables, in 16-byte slots starting at 0x400, and a GSM fault bit mask
 * moves between offset 0x72 and UsersParamm. AddKeyinDB calls FindKeyinDB first, and that call
 * reverses the input byte array in place, so the hex text AddKeyinDB stores for non-password keys
 * comes from the reversed bytes. Most methods rely on the shared fields conn, idPriborDB,
 * dataSettings, countZone and actionKey.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VIBlend.WinForms.Controls;
using VIBlend.WinForms.DataGridView;

namespace SettingPribors
	{
		public partial class Form1 : Form
		{
			#region Обработчики событий клавиатуры и мыши

			/// <summary>
			/// Процедура добавления ключа в БД
			/// </summary>
			private void AddKeyinDB(byte[] b, int type) //type
			{
				// -1 means no target section was found; in that case nothing is added, but the
				// actionKey reset and EnabledKey below still run.
				int partitionIndex = -1;
				// FindKeyinDB has already reversed b in place for non-password types, so the hex
				// built further down matches the string that was just searched for.
				if (FindKeyinDB(b, type) == -1)//если ключа нету
				{
					//определяем на какой таблице произошел двойной щелчок
					if (DGVPartition.RowsHierarchy.SelectedItems.Length != 0)
					{//анализируем таблицу секций
						// A selected row header in the section grid wins over a selected cell, and
						// a selected cell wins over the automatic choice below.
						partitionIndex = DGVPartition.RowsHierarchy.SelectedItems[0].ItemIndex;
					}
					else if (DGVPartition.CellsArea.SelectedCells.Length != 0)
					{
						partitionIndex = DGVPartition.CellsArea.SelectedCells[0].RowItem.ItemIndex;
					}
					else
					{//секция не выделялась, тогда ввод ключа будем в первую попавшуюся свободную область
						// Takes the first partition whose _arrZone Func.comparArrInt reports as
						// different from twelve zeros; if none qualifies, the result stays -1.
						partitionIndex = pribor._arrPartition.FindIndex(delegate (Partition part)
						{
							if (!Func.comparArrInt(part._arrZone, new int[12]))
								return true; //значит на этой секции есть зоны
							return false;
						});
					}

					if (partitionIndex != -1)
					{
						// nummKey is a 0-based slot in pribor._arrKey; the grid caption and
						// _nummKey lookup below use nummKey + 1.
						int nummKey = findLeerKey();
						string tmpStr = "";
						if (type == 3)//если пароль, то переворачиваем и расшифровываем
						{
							// Bytes 2..6 of the key give 10 hex digits. These are read backwards
							// and every 'F' is dropped, for example bytes 21 43 65 FF FF give
							// "214365FFFF", which becomes "563412".
							string tmpStr1 = BitConverter.ToString(b, 2, 5).Replace("-", "");
							for (int i = tmpStr1.Length - 1; i >= 0; --i)
							{
								if (tmpStr1[i].ToString() != "F")
									tmpStr += tmpStr1[i].ToString();
							}

							// The decoded password must lie between 1000 and 99999999 inclusive;
							// outside that range a message is shown and the method returns before
							// anything is stored and before EnabledKey runs.
							if (Int64.Parse(tmpStr) > 99999999)
							{
								MessageBox.Show("Пароль не может быть больше 99 999 999", nameProgramms);
								return;
							}
							if (Int64.Parse(tmpStr) < 1000)
							{
								MessageBox.Show("Пароль не может быть меньше 1 000", nameProgramms);
								return;
							}
						}
						else
						{
							// Non-password keys are stored as the full hex dump of b with no
							// separators, for example bytes 0A 1B give "0A1B".
							tmpStr = BitConverter.ToString(b, 0, b.Length).Replace("-", "");
						}


						pribor._arrKey[nummKey]._tmk = tmpStr;
						// Type 5 keeps _tma 5; every other type is stored with _tma 1.
						pribor._arrKey[nummKey]._tma = (type == 5) ? 5 : 1;
						pribor._arrKey[nummKey]._tml = 1;
						// _partition is 1-based, so section row 0 is stored as 1.
						pribor._arrKey[nummKey]._partition =
							partitionIndex + 1; //заполняем название секции для нового ключа

                        


                        pribor._arrKey[nummKey]._typeKey = type;
						//добавляем ключ в таблицу
						HierarchyItem hi = new HierarchyItem();
						// The row is inserted at position nummKey, and its caption carries the
						// 1-based key number that deleteKeyInDB later turns back into an _arrKey
						// index.
						DGVKey.RowsHierarchy.Items.Insert(hi, nummKey);
						hi.Caption = (nummKey + 1).ToString();
				
						//активируем поля ввода
						VIBlend.WinForms.DataGridView.CheckBoxEditor tmpCbEdit = new CheckBoxEditor();
				
						// Column 0 gets a checkbox editor, which checkBoxGrid and deleteKeyInDB
						// read back to find checked rows.
						DGVKey.CellsArea.SetCellEditor(DGVKey.RowsHierarchy.Items[nummKey],
							DGVKey.ColumnsHierarchy.Items[0], tmpCbEdit);
						DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[nummKey],
							DGVKey.ColumnsHierarchy.Items[1], pribor._arrKey[nummKey]._tmk); //заполняем поля ключа
						// Column 2 is filled with whatever pribor.getTextParamm returns after
						// pribor.controlField is called for field 2 of this key; the same two-step
						// call is repeated for column 3.
						pribor.controlField(2, nummKey, "DGVKey", connIntegr);
						DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[nummKey],
							DGVKey.ColumnsHierarchy.Items[2],
							pribor.getTextParamm()); //заполняем поля ключа - с какой секции идет управление
                    //Если ключ постановка-снятие, то нужно еще заполнить поле выбора секции снятия
                    if (pribor._arrKey[nummKey]._tma == 1 || pribor._arrKey[nummKey]._tma == 5)
							{
								pribor.controlField(3, nummKey, "DGVKey", connIntegr);
								DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[nummKey],
									DGVKey.ColumnsHierarchy.Items[3],
									pribor.getTextParamm()); //заполняем поля ключа - с какой секции идет управление
						
							}

							// Column 4 starts empty.
							DGVKey.CellsArea.SetCellValue(DGVKey.RowsHierarchy.Items[nummKey],
								DGVKey.ColumnsHierarchy.Items[4],
								"");

						// Fixed widths in pixels for the five key columns, applied only when the
						// grid has rows.
						if (DGVKey.RowsHierarchy.Items.Count != 0)
						{
							DGVKey.ColumnsHierarchy.Items[0].Width = 60;
							DGVKey.ColumnsHierarchy.Items[1].Width = 200;
							DGVKey.ColumnsHierarchy.Items[2].Width = 150;
							DGVKey.ColumnsHierarchy.Items[3].Width = 150;
							DGVKey.ColumnsHierarchy.Items[4].Width = 250;
						}

						// Finds the _arrKey index of the key numbered nummKey + 1, and that index
						// is then used as the grid row to select.
						int keyRow = pribor._arrKey.FindIndex(delegate (Key key)
						{
							if (key._nummKey == (nummKey + 1))
								return true;
							return false;
						});
				
						// Every row is repainted white, which clears a red highlight that
						// FindKeyinDB may have left.
						VIBlend.Utilities.GridCellStyle cs =
							VIBlend.Utilities.GridTheme.GetDefaultTheme(DGVKey.VIBlendTheme).GridCellStyle;
						cs.FillStyle = new VIBlend.Utilities.FillStyleSolid(Color.White);
						cs.FillStyleSelected = new VIBlend.Utilities.FillStyleSolid(Color.White);
				
						for (int i1 = 0; i1 < DGVKey.RowsHierarchy.Items.Count; i1++)
						{
							DGVKey.CellsArea.SetCellDrawStyle(DGVKey.RowsHierarchy.Items[i1], cs);
						}
				
						// Clears the existing selection first, so that only the new key's row ends
						// up selected.
						HierarchyItem[] ht = DGVKey.RowsHierarchy.SelectedItems;
						foreach (HierarchyItem htSel in ht)
						{
							DGVKey.RowsHierarchy.UnSelectItem(htSel);
						}

						DGVKey.RowsHierarchy.Items[keyRow].Selected = true;
						DGVKey.EnsureVisible(DGVKey.RowsHierarchy.Items[keyRow]);
						DGVKey.Refresh();
					}
				}

				//если окно ввода ключа скрытое, то действие возвращается в дефолтное состояние
				if (msBoxAddKey != null && msBoxAddKey._isHide)
				{
					// With the key-entry window hidden, actionKey goes back to empty, so later
					// FindKeyinDB calls show neither the "already exists" nor the "found" text.
					actionKey = "";
				}

				EnabledKey();
			}

			/// <summary>
			/// Процедура удаления ключа
			/// </summary>
			private void deleteKeyInDB()
			{
				// Checked rows take priority; the selected row is used only when no checkbox in
				// column 0 is set.
				int keyIndex = selectedRowGrid(DGVKey);
				int countCheck = checkBoxGrid(DGVKey, 0);

				if (countCheck != 0)
				{
					string msg = "";
					if (countCheck == 1)
					{
						int key = -1;

						// The confirmation for a single key quotes the text in column 1 of the
						// first checked row.
						for (int i = 0; i < DGVKey.RowsHierarchy.Items.Count; ++i)
						{
							VIBlend.WinForms.DataGridView.CheckBoxEditor tmpCbEdit =
								(VIBlend.WinForms.DataGridView.CheckBoxEditor)
								DGVKey.CellsArea.GetCellEditor(DGVKey.RowsHierarchy.Items[i],
									DGVKey.ColumnsHierarchy.Items[0]);
							if (Convert.ToBoolean(tmpCbEdit.EditorValue))
							{
								key = i;
								break;
							}
						}

						if (key != -1)
						{
							msg = "Вы действительно хотите удалить ключ '" +
								(DGVKey.CellsArea.GetCellValue(DGVKey.RowsHierarchy.Items[key],
									DGVKey.ColumnsHierarchy.Items[1])).ToString() + "'?";
						}
					}
					else
					{
						msg = "Вы действительно хотите удалить ключ? (" + countCheck.ToString() + "шт.)";
					}


					if (MessageBox.Show(msg, nameProgramms, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						int j = 0;
						// j advances only when a row is kept, because RemoveAt shifts the next row
						// into position j.
						while (j < DGVKey.RowsHierarchy.Items.Count)
						{
							VIBlend.WinForms.DataGridView.CheckBoxEditor tmpCbEdit =
								(VIBlend.WinForms.DataGridView.CheckBoxEditor)
								DGVKey.CellsArea.GetCellEditor(DGVKey.RowsHierarchy.Items[j],
									DGVKey.ColumnsHierarchy.Items[0]);

							if (Convert.ToBoolean(tmpCbEdit.EditorValue))
							{
								// The row caption is the 1-based key number, so caption minus 1
								// indexes _arrKey; the slot is marked free with _tma -1 and
								// cleared text, and the slot itself stays in the list.
								pribor._arrKey[Convert.ToInt32(DGVKey.RowsHierarchy.Items[j].Caption) - 1]._tma = -1;
								pribor._arrKey[Convert.ToInt32(DGVKey.RowsHierarchy.Items[j].Caption) - 1]._def = "";
								pribor._arrKey[Convert.ToInt32(DGVKey.RowsHierarchy.Items[j].Caption) - 1]._tmk = "";
								pribor._arrKey[Convert.ToInt32(DGVKey.RowsHierarchy.Items[j].Caption) - 1]._partition =
									-1;
								DGVKey.RowsHierarchy.Items.RemoveAt(j);
							}
							else
							{
								++j;
							}
						}

						checkOverflow();
					}
				}
				else if (keyIndex != -1)
				{
					if (MessageBox.Show(
							"Вы действительно хотите удалить ключ '" +
							pribor._arrKey[Convert.ToInt32(DGVKey.RowsHierarchy.Items[keyIndex].Caption) - 1]._tmk + "'?",
							nameProgramms, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						// This single-row path clears _tma, _def and _tmk of the slot, and leaves
						// _partition as it was.
						pribor._arrKey[Convert.ToInt32(DGVKey.RowsHierarchy.Items[keyIndex].Caption) - 1]._tma = -1;
						pribor._arrKey[Convert.ToInt32(DGVKey.RowsHierarchy.Items[keyIndex].Caption) - 1]._def = "";
						pribor._arrKey[Convert.ToInt32(DGVKey.RowsHierarchy.Items[keyIndex].Caption) - 1]._tmk = "";


						DGVKey.RowsHierarchy.Items.RemoveAt(keyIndex);
						checkOverflow();
					}
				}
				// EnabledKey runs whether or not anything was deleted.
				EnabledKey();
			}

			/// <summary>
			/// Функция ищет ключ в БД
			/// </summary>
			/// <param name="b"> ключ байтами</param>
			/// <param name="type"> тип ключа</param>
			/// <returns> возвращает индекс ключа в наборе ключей</returns>
			private int FindKeyinDB(byte[] b, int type)
			{
				
				// Clears the status text, which is set again only for the outcomes that match
				// actionKey.
				vLabelInfoKey.Text = "";
				string currentIdentif = "";
				
				if (type == 3)//если пароль, то переворачиваем и расшифровываем
				{
					// Same password decoding as in AddKeyinDB: bytes 2..6 read backwards as hex
					// digits with every 'F' removed.
					string tmpStr1 = BitConverter.ToString(b, 2, 5).Replace("-", "");
					for (int i = tmpStr1.Length - 1; i >= 0; --i)
					{
						if (tmpStr1[i].ToString() != "F")
							currentIdentif += tmpStr1[i].ToString();
					}
				}
				else
				{
					// Reverses the caller's array in place, so the caller sees the reversed order
					// afterwards.
					Array.Reverse(b);
					currentIdentif = BitConverter.ToString(b, 0, b.Length).Replace("-", "");						
				}


				// Matches on the stored text _tmk only, so a key and a password with the same text
				// match each other.
				int indOfKey = pribor._arrKey.FindIndex(delegate(Key key)
				{
					if (key._tmk == currentIdentif)
						return true;
					return false;
				}); //проверяем есть ли ключ в базе

				VIBlend.Utilities.GridCellStyle cs =
							VIBlend.Utilities.GridTheme.GetDefaultTheme(DGVKey.VIBlendTheme).GridCellStyle;
						cs.FillStyle = new VIBlend.Utilities.FillStyleSolid(Color.White);
						cs.FillStyleSelected = new VIBlend.Utilities.FillStyleSolid(Color.White);
				
						// Resets every row to white before a possible red highlight.
						for (int i1 = 0; i1 < DGVKey.RowsHierarchy.Items.Count; i1++)
						{
							DGVKey.CellsArea.SetCellDrawStyle(DGVKey.RowsHierarchy.Items[i1], cs);
						}
				
				if (indOfKey != -1)
				{
					VIBlend.Utilities.GridCellStyle cs1 =
						VIBlend.Utilities.GridTheme.GetDefaultTheme(DGVKey.VIBlendTheme).GridCellStyle;
					cs1.FillStyle = new VIBlend.Utilities.FillStyleSolid(Color.Red);
					cs1.FillStyleSelected = new VIBlend.Utilities.FillStyleSolid(Color.Red);

					// Only "addKey" and "findKey" produce a status message; any other actionKey
					// leaves the label empty.
					switch (actionKey)
					{
						case "addKey":
							vLabelInfoKey.Text = "Ключ уже имеется в системе.";
							break;

						case "findKey":
							vLabelInfoKey.Text = "Ключ найден в системе.";
							break;
					}


					int indexInDGVKey = -1;
					for (int i = 0; i < DGVKey.RowsHierarchy.Items.Count; ++i)
					{
						// Grid rows are matched to the key through the caption, which holds the
						// 1-based _nummKey; if no caption matches, the highlight and selection are
						// skipped.
						if (Convert.ToInt32(DGVKey.RowsHierarchy.Items[i].Caption) == pribor._arrKey[indOfKey]._nummKey)
							indexInDGVKey = i;
					}

					if (indexInDGVKey != -1)
					{
						DGVKey.CellsArea.SetCellDrawStyle(DGVKey.RowsHierarchy.Items[indexInDGVKey], cs1);
						HierarchyItem[] ht = DGVKey.RowsHierarchy.SelectedItems;
						foreach (HierarchyItem htSel in ht)
						{
							DGVKey.RowsHierarchy.UnSelectItem(htSel);
						}

						DGVKey.RowsHierarchy.Items[indexInDGVKey].Selected = true;
						DGVKey.EnsureVisible(DGVKey.RowsHierarchy.Items[indexInDGVKey]);
						DGVKey.Refresh();
					}
				}
				else
				{
					VIBlend.Utilities.GridCellStyle cs1 =
						VIBlend.Utilities.GridTheme.GetDefaultTheme(DGVKey.VIBlendTheme).GridCellStyle;
					cs1.FillStyle = new VIBlend.Utilities.FillStyleSolid(Color.White);
					cs1.FillStyleSelected = new VIBlend.Utilities.FillStyleSolid(Color.White);
					for (int i = 0; i < DGVKey.RowsHierarchy.Items.Count; ++i)
					{
						DGVKey.CellsArea.SetCellDrawStyle(DGVKey.RowsHierarchy.Items[i], cs1);
					}

					switch (actionKey)
					{
						case "findKey":
							vLabelInfoKey.Text = "Ключ не найден в системе.";
							break;
					}

					// Drops any selection when the key is not found.
					HierarchyItem[] ht = DGVKey.RowsHierarchy.SelectedItems;
					foreach (HierarchyItem htSel in ht)
					{
						DGVKey.RowsHierarchy.UnSelectItem(htSel);
						htSel.Selected = false;
						DGVKey.EnsureVisible(htSel);
					}

					DGVKey.Refresh();
				}
				// Returns the index in pribor._arrKey, or -1 when the key is not present.
				return indOfKey;
			}

			#endregion

			#region функции для работы с таблицами

		

			/// <summary>
			/// Определяет, выделенны ли чекбоксы и сколько выделенно в указанной колонке
			/// </summary>
			/// <param name="dgv"> какая таблица</param>
			/// <param name="columnIndex">какую проверяем колонку</param>
			private int checkBoxGrid(vDataGridView dgv, int columnIndex)
			{
				// Counts rows in which the editor of the given column reports true; every row is
				// expected to carry a CheckBoxEditor in that column.
				int countCheck = 0;
				for (int i = 0; i < dgv.RowsHierarchy.Items.Count; ++i)
				{
					CheckBoxEditor tmpCbEdit = (CheckBoxEditor) dgv.CellsArea.GetCellEditor(dgv.RowsHierarchy.Items[i],
						dgv.ColumnsHierarchy.Items[columnIndex]);
					if (Convert.ToBoolean(tmpCbEdit.EditorValue))
						countCheck++;
				}

				return countCheck;
			}

			/// <summary>
			/// Gives the index of the first selected row header, or else the row of the first
			/// selected cell, or -1 when nothing is selected.
			/// </summary>
			private int selectedRowGrid(vDataGridView dgv)
			{
				int i = -1;
				if (dgv.RowsHierarchy.SelectedItems.Length != 0)
				{
					i = dgv.RowsHierarchy.SelectedItems[0].ItemIndex;
				}

				if (i == -1)
				{
					if (dgv.CellsArea.SelectedCells.Length != 0)
					{
						i = dgv.CellsArea.SelectedCells[0].RowItem.ItemIndex;
					}
				}

				return i;
			}

			#endregion

			#region Функции для работы с параметрами

			/// <summary>
			/// Функция проверяет пустая ли секция
			/// </summary>
			/// <returns>чья секция равна 0, возвращает номер ключа</returns>
			private int validateEmptyPartition(int paramm, int row, int column) //Если пустая секция, то параметры не проверяем
			{

				// Returns a KeyAttribute SortKey only when paramm is 0 and the matching checks
				// below succeed; otherwise it returns -1.
				int indOfKey = -1;

				if (paramm == 0)
				{

					string queryAppend = "";
					// Requires every Line column except the given one to be 0; for column 3 this
					// adds " and Line0=0 ... and Line2=0 and Line4=0 ... and Line11=0".
					for (int i = 0; i < 12; ++i)
					{
						if (i != column)
						{
							queryAppend = queryAppend + " and Line" + i + "=0";
						}
					}

					DataView dv = Func.getSelectDb(conn,
						"select * from KeyParamm where [Position]= " + row + " and IdPribor = " + idPriborDB +
						queryAppend);
					if (dv.Count != 0)
					{
						DataView dvAttr = Func.getSelectDb(conn,
							"select * from KeyAttribute where IdPribor = " + idPriborDB);
						// Sorting by IdPartition lets Find look up the attribute row whose
						// IdPartition equals row.
						dvAttr.Sort = "IdPartition asc";
						int indexInDvAttr = dvAttr.Find(row);
						if (indexInDvAttr != -1)
						{
							// When several attribute rows share that partition, the one returned
							// by DataView.Find is used.
							indOfKey = Convert.ToInt32(dvAttr[indexInDvAttr]["SortKey"]);
						}
					}
				}

				return indOfKey;
			}

			/// <summary>
			/// Функция возвращает первую попавшуюся непустую секцию
			/// </summary>
			private int getOneNotEmptyPartition()
			{
				int indOfParamm = -1;

				string queryAppend = "";
				// Requires all twelve Line columns to be 0.
				for (int i = 0; i < 12; ++i)
				{
					queryAppend = queryAppend + " and Line" + i + "=0";
				}

				// Returns the first position 0..countZone-1 that has no all-zero KeyParamm row; if
				// every position has one, or the query returns null, the result is -1.
				for (int i = 0; i < countZone; ++i)
				{
					DataView dv = Func.getSelectDb(conn,
						"select * from KeyParamm where [Position]= " + i + " and IdPribor = " + idPriborDB +
						queryAppend);
					if (dv != null)
					{
						if (dv.Count == 0)
						{
							indOfParamm = i;
							return indOfParamm;
						}
					}

				}

				return indOfParamm;
			}

			#endregion

			#region Функции для работы с Конфигурацией и БД

			/// <summary>
			/// Процедура конвертирует таблицы KeyAttribute и KeyParamm БД в массив байтов для создания последующего файла конфигурации
			/// ключи указываются в ячейке таблицы KeyAttribute
			/// расшифровка полей ключа доступа хранится в таблице KeyParam
			/// </summary>
			private void convertKeyToBytes()
			{
				//заполняем массив
				DataView dw = Func.getSelectDb(conn, "select * from KeyAttribute where IdPribor = " + idPriborDB);
				foreach (DataRowView drv in dw)
				{
					// Each key has a 16-byte slot at 0x400 + SortKey * 16; for example SortKey 3
					// writes at 0x430.
					int lvl = 0x400 + (Convert.ToInt32(drv["SortKey"]) * 0x10);
					DataView dw1 = Func.getSelectDb(conn,
						"select * from KeyParamm where IdPribor = " + idPriborDB + " and [Position] = " +
						Convert.ToInt32(drv["IdPartition"])); //получим информацию о разделах
					// A row with an empty Identif still writes its slot, as 16 zero bytes.
					byte[] tmpData = new byte[0x10]; //массив для временного хранения информации

					if (drv["Identif"].ToString().Length > 0)
					{
						// Identif is parsed as 7 hex byte pairs, so it needs at least 14 hex
						// characters.
						for (int i = 0; i < 7; ++i)
						{
							byte tmpByte =
								(byte)int.Parse(drv["Identif"].ToString()
										.Substring(i * 2, 2),
									System.Globalization.NumberStyles.HexNumber);
							tmpData[i] = tmpByte;
						}

						// Byte 7 holds the key attribute, and convertKeyToDB uses it to tell
						// passwords, empty slots and keys apart.
						tmpData[7] = (byte)Convert.ToInt32(drv["Attribute"]);
						int indOfZone = 0;
						// Bytes 8 and 9 pack the Line0..Line15 values of the key's partition, 8
						// per byte in bit order 0..7; zone indexes at or above countZone are left
						// out. The values come from the first KeyParamm row for IdPartition.
						for (int k = 8; k <= 9; ++k)
						{
							for (int i = 0; i <= 7; ++i)
							{
								if (indOfZone < countZone)
								{
									tmpData[k] = Func.getByteFromInt(tmpData[k],
										Convert.ToInt32(dw1[0]["Line" + indOfZone]), i);
								}

								indOfZone++;
							}
						}
					}

					Array.Copy(tmpData, 0, dataSettings, lvl, tmpData.Length);
				}

			}

			/// <summary>
			/// Процедура конвертирует массив байтов в таблицу KeyAttribute и KeyParam БД для дальнейшего просмотра пользователем
			/// ключи указываются в ячейке таблицы KeyAttribute
			/// расшифровка полей ключа доступа хранится в таблице KeyParam
			/// </summary>
			private void convertKeyToDB()
			{
				// Holds each distinct 4-byte pattern from bytes 8..11; a pattern's position in
				// this list becomes the KeyParamm Position and the IdPartition of every key that
				// carries it.
				ArrayList tmpIdent = new ArrayList();//временный массив, служит для хранения информации о блоках байт (поле Line) в бд. Если данные одинаковые, то указывается один раз
				// Walks the 64 slots from 0x400 to 0x7F0; the SortKey is lvl / 16, for example the
				// slot at 0x420 becomes SortKey 2.
				for (int lvl = 0x000; lvl < 0x400; lvl += 0x10)
				{
					int lvl1 = 0x400 + lvl;
					byte[] tmpData = new byte[0x10]; //массив для временного хранения информации
					Array.Copy(dataSettings, lvl1, tmpData, 0, tmpData.Length);
					int flagAttr = Convert.ToInt32(tmpData[7]);

					// A password (attribute 3) is inserted with IdPartition 0 and creates no
					// KeyParamm data.
					if (flagAttr == 3)//пароль записываем без привязки к разделу
					{
						string passwordCode =
							BitConverter.ToString(tmpData, 0, 7)
								.Replace("-", "");
						string queryPassword = "insert into KeyAttribute(Identif,IdPribor, SortKey, IdPartition, Attribute)" +
											"values('" + passwordCode + "', " + idPriborDB + "," +
											(lvl / 0x10) + ", 0, " + flagAttr + ")";
						Func.getUpdatеDb(conn, queryPassword);
						continue;
					}
				
					// Attribute 0 or 0xFF marks an unused slot, which is stored as an empty
					// Identif with attribute 0 so that SortKey numbering stays complete.
					if(flagAttr == 0 || flagAttr == 0xFF)
					{

						string queryQueue = "insert into KeyAttribute(Identif,IdPribor, SortKey, IdPartition, Attribute)" + "values('', " + idPriborDB + "," + (lvl / 0x10) + ",0, 0)";
						Func.getUpdatеDb(conn, queryQueue);
						continue;
					}
				
					string SecretCode =
						BitConverter.ToString(tmpData, 0, 7)
							.Replace("-", "");
					byte[] tmpArray = new byte[4];
					Array.Copy(tmpData, 8, tmpArray, 0, 4);
					int ind = -1;
					// A pattern equal to an earlier one reuses that earlier index and writes no
					// KeyParamm update; when several entries match, the last match is used.
					if (tmpIdent.Count != 0)
					{
						int pos = 0;
						foreach (byte[] arr in tmpIdent)
						{
							if (Func.comparArr(tmpArray, arr))
								ind = pos;
							pos++;
						}

						if (ind == -1)
						{
							ind = tmpIdent.Count;
							tmpIdent.Add(tmpArray);
							int indOfZone = 0;
							string paramsQueue = "";
							// Only bytes 8 and 9 (tmpArray[0] and [1]) are unpacked into Line
							// columns, bit j of byte i going to Line(i*8+j), while all four bytes
							// are compared when matching patterns.
							for (int i = 0; i <= 1; ++i)
							{
								for (int j = 0; j < 8; j++)
								{
									if (indOfZone < countZone)
									{
										paramsQueue = paramsQueue + "Line" + indOfZone + " = " +
													  Func.getIntFromByte(tmpArray[i], j, 1) +
													  (indOfZone != (countZone - 1) ? ", " : "");
									}

									indOfZone++;
								}
							}

							string queryQueue = "update KeyParamm set " + paramsQueue + " where [Position] = " +
												ind +
												" and IdPribor = " + idPriborDB;
							Func.getUpdatеDb(conn, queryQueue);
						}
					}
					else
					{
						// The first key pattern always takes Position 0.
						tmpIdent.Add(tmpArray);
						ind = 0;
						int indOfZone = 0;
						string paramsQueue = "";
						for (int i = 0; i <= 1; ++i)
						{
							for (int j = 0; j < 8; j++)
							{
								if (indOfZone < countZone)
								{
									paramsQueue = paramsQueue + "Line" + indOfZone + " = " +
												  Func.getIntFromByte(tmpArray[i], j, 1) +
												  (indOfZone != (countZone - 1) ? ", " : "");
								}

								indOfZone++;
							}
						}

						string queryQueue = "update KeyParamm set " + paramsQueue + " where [Position] = " + ind +
											" and IdPribor = " + idPriborDB;
						Func.getUpdatеDb(conn, queryQueue);
					}

					// Links the key to the partition index chosen above, keeping the slot number
					// as SortKey and the attribute byte as given.
					string queryQueue1 = "insert into KeyAttribute(Identif,IdPribor, SortKey, IdPartition, Attribute)" +
										"values('" + SecretCode + "', " + idPriborDB + "," +
										(lvl / 0x10) + "," + ind + ", " + flagAttr + ")";
					Func.getUpdatеDb(conn, queryQueue1);
				}



			}

			#endregion

			#region Функции для прогараммы (позволят определить, что программа работает)

			#region Выполняется при нажатии на кнопку "Считать"

			/// <summary>
			/// Метод определяет, как отображать данные в программе (есть радиоустройства или нет)
			/// </summary>
			private void analizTypePribor()
			{
				// Any exception during these layout changes is caught and ignored.
				try
				{
					// isRRKomm switches the radio-device tab, its menu item, the radio device
					// state grid and some column widths between the radio and non-radio layouts.
					if (isRRKomm)
					{
						vTabPage1.Enabled = true;
						радиоустройстваToolStripMenuItem.Enabled = true;
					    if (btAddKey.Enabled)
					    {
					        btAddKeyRR.Enabled = true;

					    }
                        DGVStateDeviceRR.Visible = true;
						// Column 4 fills the grid width minus 585 pixels in radio mode and is
						// hidden (width 0) otherwise; DGVStateLine column 2 does the reverse.
						DGVSHParamm.ColumnsHierarchy.Items[4].Width = DGVSHParamm.Width - 585;
						DGVStateLine.ColumnsHierarchy.Items[2].Width = 0;
					}
					else
					{
						vTabPage1.Enabled = false;
						радиоустройстваToolStripMenuItem.Enabled = false;
                        btAddKeyRR.Enabled = true;
                        DGVStateDeviceRR.Visible = false;
						DGVSHParamm.ColumnsHierarchy.Items[4].Width = 0;
						DGVStateLine.ColumnsHierarchy.Items[2].Width = 70;
					}

					DGVSHParamm.Refresh();
				}
				catch
				{}
			}

			#endregion

			#region Выполняется при записи

			/// <summary>
			/// Процедура конвертирует FailtGSM из таблицы в лист и после в массив байтов
			/// </summary>
			private void convertFailtGSMtoByte()
			{
				int mask = 0;
				DataView dw = Func.getSelectDb(conn,
					"select FailtGSM, [Position] from UsersParamm where IdPribor = " + idPriborDB);
				// Rows are sorted by Position so that row t supplies bit t of the mask.
				dw.Sort = "[Position] asc";
				int t = 0;
				foreach (DataRowView drv in dw)
				{
					// Each FailtGSM value is shifted to its row's bit; for example FailtGSM 1 at
					// rows 0 and 2 gives mask 5.
					mask = mask + ((Convert.ToInt32(dw[t]["FailtGSM"])) << t);
					t++;
				}

				byte[] tmpArray = new byte[2];
				// BitConverter uses the machine byte order (little-endian on x86), and only the
				// low two bytes are copied to offsets 0x72 and 0x73, so bits 16 and above are
				// lost.
				tmpArray = BitConverter.GetBytes(mask);
				Array.Copy(tmpArray, 0, dataSettings, 0x0072, 2);
			}

			#endregion

			#region Выполняется при чтении

			/// <summary>
			/// Процедура конвертирует байты читаемой информации в таблицу UsersParamm
			/// </summary>
			private void convertFailtGSMtoDB()
			{
				byte[] tmpArray = new byte[2];
				Array.Copy(dataSettings, 0x0072, tmpArray, 0, 2);
				// Reads back the 16-bit mask that convertFailtGSMtoByte stored at 0x72.
				Int16 tmpGSM = BitConverter.ToInt16(tmpArray, 0);
				// Bits 0..13 go to UsersParamm Positions 0..13, and bits 14 and 15 are ignored;
				// for example mask 5 sets FailtGSM 1 at Positions 0 and 2 and 0 elsewhere.
				for (int i = 0; i < 14; ++i)
				{
					int bit = ((tmpGSM >> i) & 1);
					string queryQueue = "update UsersParamm set FailtGSM = " + bit + " where idPribor = " + idPriborDB +
										" and [Position] = " + i;
					Func.getUpdatеDb(conn, queryQueue);
				}
			}

			#endregion

			#endregion

			#region Функции-расширения

			/// <summary>
			/// Функция выделяет и делает видимой все ключи выбранной секции
			/// </summary>
			/// <param name="index"></param>
			private void SelectKeyPartition(int index)
			{
				bool iFirst = true;
				int ind = -1;
				for (int i = 0; i < DGVKey.RowsHierarchy.Items.Count; ++i)
				{
					VIBlend.Utilities.GridCellStyle cs =
						VIBlend.Utilities.GridTheme.GetDefaultTheme(DGVKey.VIBlendTheme).GridCellStyle;
					VIBlend.WinForms.DataGridView.ComboBoxEditor tmpCbEdit =
						(VIBlend.WinForms.DataGridView.ComboBoxEditor)
						DGVKey.CellsArea.GetCellEditor(DGVKey.RowsHierarchy.Items[i], DGVKey.ColumnsHierarchy.Items[3]);
					// A row matches when its column-3 combo box has a selection whose Value equals
					// index; matching rows turn green and the rest white.
					if ((Convert.ToInt32(tmpCbEdit.SelectedIndex) != -1) &&
					    (Convert.ToInt32(tmpCbEdit.SelectedItem.Value) == index))
					{
						// Only the first matching row is scrolled into view.
						if (iFirst)
						{
							ind = i;
							iFirst = false;
						}

						cs.FillStyle = new VIBlend.Utilities.FillStyleSolid(Color.Green);
						cs.FillStyleSelected = new VIBlend.Utilities.FillStyleSolid(Color.Green);
					}
					else
					{
						cs.FillStyle = new VIBlend.Utilities.FillStyleSolid(Color.White);
						cs.FillStyleSelected = new VIBlend.Utilities.FillStyleSolid(Color.White);
					}

					this.DGVKey.CellsArea.SetCellDrawStyle(this.DGVKey.RowsHierarchy.Items[i], cs);

				}

				if (ind != -1)
				{
					DGVKey.EnsureVisible(DGVKey.RowsHierarchy.Items[ind]);
				}

				DGVKey.Refresh();
			}

			private void checkOverflow()
			{
			}

			/// <summary>
			/// Функция определяет максимальное количество элементов в выпадакющем списке
			/// </summary>
			/// <param name="cb"> ссылка на комбабосс</param>
			/// <param name="countItems">количество элементов</param>
			private void measureHeightCB(VIBlend.WinForms.DataGridView.ComboBoxEditor cb, int countItems)
			{
				// Sets the drop-down height to 5 pixels of padding per item plus 15; for example 4
				// items of height 15 give 95.
				cb.DropDownHeight = countItems * (cb.ItemHeight + 5) + 15;
			}


			private void EnableKeyAttribute()
			{
				// Looks for any password record (Attribute 3) for this device.
				DataView dv = Func.getSelectDb(conn,
					"select Attribute from KeyAttribute where IdPribor = " + idPriborDB + " and Attribute = 3");
				for (int i = 0; i < DGVKey.RowsHierarchy.Items.Count; ++i)
				{
					VIBlend.WinForms.DataGridView.ComboBoxEditor cb =
						(VIBlend.WinForms.DataGridView.ComboBoxEditor) DGVKey
							.CellsArea.GetCellEditor(DGVKey.RowsHierarchy.Items[i],
								DGVKey.ColumnsHierarchy.Items[2]).Control;

					// While a password record exists, item 1 in every row's column-2 combo box is
					// disabled; otherwise it is enabled again.
					if (dv != null && (dv.Count != 0))
						cb.Items[1].Enabled = false;
					else
						cb.Items[1].Enabled = true;
				}
			}

			#endregion
		}
	}
