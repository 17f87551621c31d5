/*
 * Event handlers of the GraphEditor control that connect its toolbar, menus and property pickers
 * to the inner graphPanel1 canvas, and pass the canvas's element mouse events outward. Property
 * pickers write to whatever graphPanel1.GetCurrentEl() returns. Selection, grouping and ungrouping
 * handlers toggle which menu items are visible, so that the menus match how many elements are
 * selected. In view mode the canvas is scaled to fit panel2 and can be dragged with the mouse;
 * pressing on an interactive icon opens a read-only description popup, which the next mouse
 * release closes. In edit mode the stored position PozGP and the one-shot flag flMoov decide
 * whether a change in the canvas location is accepted or whether panel2's scroll position is
 * restored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;


namespace Ixtario.Controls
{
    /// <summary>
    /// Представляет собой визуальный графический редактор, с возможностью создания элементов и групп, изменения их свойств.
    /// Поддерживает два режима работы: РЕДАКТИРОВАНИЕ и ПРОСМОТР.
    /// </summary>
    public partial class GraphEditor : UserControl
    {
        /// <summary>
        /// In view mode the canvas is rescaled to fit panel2 while keeping its
        /// BeginWidth:BeginHeight ratio; in both modes it is then centred.
        /// </summary>
        void panel2_Resize(object sender, EventArgs e)
        {
            // Если не режим редактирования, то масштабируем элемент под рамер внешней панели            
            if (!graphPanel1.EditMode)
            {
                // A canvas ratio at least as large as the panel ratio means width is the limiting
                // side. Example: 800×600 (1.33) in a 400×400 panel (1.0) gives width 400 and
                // height 400 × 0.75 = 300. A 600×800 canvas in the same panel takes the else
                // branch and gets height 400 and width 400 × 0.75 = 300.
                if ((float)graphPanel1.BeginWidth / (float)graphPanel1.BeginHeight >= (float)panel2.Width / (float)panel2.Height)
                {
                    graphPanel1.Width = panel2.Width;
                    graphPanel1.Height = (int)(graphPanel1.Width * ((float)graphPanel1.BeginHeight / (float)graphPanel1.BeginWidth));
                }
                else
                {
                    graphPanel1.Width = (int)(panel2.Height * ((float)graphPanel1.BeginWidth / (float)graphPanel1.BeginHeight));
                    graphPanel1.Height = panel2.Height;
                }
                // Two opposite steps of equal size, so their step amounts cancel while Zoom still
                // runs twice against the size just set.
                Zoom(1);
                Zoom(-1);
            }
            //Центровка           
            if (graphPanel1.Width < panel2.Width)
                graphPanel1.Left = (panel2.Width - graphPanel1.Width) / 2;
            else
                graphPanel1.Left = 0;
            // Centring works the same on both axes. A 300-high canvas in a 400-high panel gets Top
            // 50. A canvas larger than the panel is pinned to 0, so scrolling starts at its edge.
            if (graphPanel1.Height < panel2.Height)
                graphPanel1.Top = (panel2.Height - graphPanel1.Height) / 2;
            else
                graphPanel1.Top = 0;
        }

        /// <summary>
        /// Выбор стиля линии (тип линии выбирается из списка, который задан при вызове редактора)
        /// </summary>
        private void vComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is −1 when nothing is selected; returning here avoids indexing the
            // image list with it.
            if (vComboBox1.SelectedIndex < 0) return;
            // A fresh preview bitmap the size of the picture box is built each time. The chosen
            // image is placed as if it were 60×10, so a 100×30 box draws it at (20, 10).
            Bitmap b = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            Graphics g = Graphics.FromImage(b);
            g.Clear(vComboBox1.BackColor);

            // Index 0 is drawn as a centred caption instead of an image.
            if (vComboBox1.SelectedIndex > 0)
            {
                g.DrawImage(vComboBox1.ListBox.ImageList.Images[vComboBox1.SelectedIndex],
                                                           new Point((pictureBox1.Width - 60) / 2, (pictureBox1.Height - 10) / 2));
            }
            else
            {
                StringFormat f = new StringFormat();
                f.Alignment = StringAlignment.Center;
                f.LineAlignment = StringAlignment.Center;
                SolidBrush sB = new SolidBrush(Color.Black);

                g.DrawString("нет линии",new Font("Arial", 7, FontStyle.Regular), sB,
                    new Rectangle(0, 0, pictureBox1.Width, pictureBox1.Height), f);
                sB.Dispose();
            }
           
            pictureBox1.Image = b;
            pictureBox1.Refresh();

            
            // The preview is updated even when there is no current element; only the write to the
            // element is skipped.
            GraphEllement ge = graphPanel1.GetCurrentEl();

            // The list index itself becomes SizePen, so list item i must correspond to pen size i.
            if (ge != null)
                ge.SizePen=vComboBox1.SelectedIndex;//0 - нет линии                                
        }

        /// <summary>
        /// Выбор вида линии (тип линии вибирается из списка, который задан при вызове редактора)
        /// </summary>
        private void vComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same pattern as the line size picker, except that every index, including 0, is drawn
            // from the image list.
            if (vComboBox2.SelectedIndex < 0) return;
            Bitmap b = new Bitmap(pictureBox2.Width, pictureBox2.Height);
            Graphics g = Graphics.FromImage(b);
            g.Clear(vComboBox2.BackColor);
            g.DrawImage(vComboBox2.ListBox.ImageList.Images[vComboBox2.SelectedIndex],
                                                             new Point((pictureBox2.Width - 60) / 2, (pictureBox2.Height - 10) / 2));
            pictureBox2.Image = b;
            pictureBox2.Refresh();

            GraphEllement ge = graphPanel1.GetCurrentEl();

            if (ge != null)
            {
                // The index is cast straight to DashStyle, so list item 0 must show Solid, 1 Dash,
                // 2 Dot, 3 DashDot, 4 DashDotDot and 5 Custom. Reordering the list changes which
                // style is stored.
                ge.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex; 
            }
        }

        /// <summary>
        /// Выбор цвета обводки выделенного элемента
        /// </summary>
        private void vColorPicker1_SelectedColorChanged_1(object sender, EventArgs e)
        {
            // The colour pickers write only when a current element exists; with nothing selected,
            // the picked colour stays in the picker alone.
            GraphEllement ge = graphPanel1.GetCurrentEl();

            if (ge != null)
            {
                ge.ColorBorder=vColorPicker1.SelectedColor;
            }
        }

        /// <summary>
        /// Выбор цвета заливки выделенного элемента
        /// </summary>
        private void vColorPicker2_SelectedColorChanged(object sender, EventArgs e)
        {
            GraphEllement ge = graphPanel1.GetCurrentEl();

            if (ge != null)
            {
                ge.ColorBack = vColorPicker2.SelectedColor; 
            }
        }

        /// <summary>
        /// Изменение ширины панели, на которой выполняется редактирование
        /// </summary>
        private void widthHolst_ValueChanged(object sender, EventArgs e)
        {
            // With a background picture set, the box is put back to BeginWidth instead.
            // NumericUpDown raises ValueChanged only when the value actually changes, so this
            // reset re-enters the handler at most once and then stops.
            if (graphPanel1.HolstPicture == null)//Если у панели нет фонового изображения
                graphPanel1.BeginWidth = (int)widthHolst.Value;
            else
                widthHolst.Value = graphPanel1.BeginWidth;
        }

        /// <summary>
        /// Изменение высоты панели, на которой выполняется редактирование
        /// </summary>
        private void heightHolst_ValueChanged(object sender, EventArgs e)
        {
            // Height counterpart of widthHolst_ValueChanged, with the same snap-back while a
            // background picture is set.
            if(graphPanel1.HolstPicture == null)//Если у панели нет фонового изображения
            graphPanel1.BeginHeight = (int)heightHolst.Value;
            else
                heightHolst.Value = graphPanel1.BeginHeight;
        }

        /// <summary>
        /// Копирование выделенного элемента со смещением
        /// </summary>
        private void CopyButton_Click(object sender, EventArgs e)
        {
            // The handler works on a copy, so the original stays where it was. A null copy ends
            // the handler without adding anything.
            GraphEllement copy = graphPanel1.GetCurrentEl().CopyEl();
            if (copy == null) return;
            // Every point is shifted by 5 pixels on both axes so the copy shows beside the
            // original: a point (10, 20) becomes (15, 25).
            int offset = 5;
            // For a group, the points of each child in GraphObjects are shifted instead of the
            // group's own KoordEl. A copy typed Groupe that is not a UnionEl is added unshifted.
            if (copy.TypeEl == enumTypeGrahpElement.Groupe)
            {
                UnionEl union = copy as UnionEl;
                if (union != null)
                {
                    foreach (GraphEllement item in union.GraphObjects)
                    {
                        // changeKoord takes the point index, so the loop walks indices and reads
                        // the old X and Y of that same point.
                        for (int i = 0; i < item.KoordEl.Count; i++)
                            item.changeKoord(item.KoordEl[i].X + offset, item.KoordEl[i].Y + offset, i);
                    }
                }
            }
            else
            {
                for (int i = 0; i < copy.KoordEl.Count; i++)
                    copy.changeKoord(copy.KoordEl[i].X + offset, copy.KoordEl[i].Y + offset, i);
            }
            // The shifted copy is handed to the canvas as a new element.
            graphPanel1.AddGraphElement(copy, true);
        }

        /// <summary>
        /// Удаление выделенных элементов
        /// </summary>
        private void DelButton_Click(object sender, EventArgs e)
        {
            graphPanel1.DeleteElements();
        }

        /// <summary>
        /// Группирование выделенных элементов
        /// </summary>
        private void GroupButton_Click(object sender, EventArgs e)
        {
            // After grouping, the menus switch to a different set: ungroup, level and rotation
            // items appear, while alignment and equal-size items are hidden.
            graphPanel1.Grouping();           
            UnGroupButton.Visible = true;
            FormatingButton.Enabled = true;           
            AllignMenuItem.Visible =false;
            EqMenuItem.Visible = false;
            LevelMenuItem.Visible = true;
            RotateMenuItem.Visible = true;
        }

        /// <summary>
        /// Разгруппирование выделенной группы
        /// </summary>
        private void UnGroupButton_Click(object sender, EventArgs e)
        {
            // The menu setup below repeats the branch of graphPanel1_ChangeSelected for more than
            // one selected element.
            graphPanel1.UnGrouping();
            UnGroupButton.Visible = false;
            FormatingButton.Enabled = true;
            // With a marked element, the six edge and centre alignments and equal-size are
            // offered. Without one, only horizontal and vertical alignment remain.
            if (graphPanel1.GetSelectedMarkEl() != null)
            {
                AllignMenuItem.Visible = true;
                LeftMenuItem.Visible = true;
                CentrMenuItem.Visible = true;
                RightMenuItem.Visible = true;
                Separator6.Visible = true;
                TopMenuItem.Visible = true;
                MidMenuItem.Visible = true;
                BottomMenuItem.Visible = true;
                Separator7.Visible = false;
                HorizontMenuItem.Visible = false;
                VerticalMenuItem.Visible = false;
                EqMenuItem.Visible = true;
            }
            else
            {
                AllignMenuItem.Visible = true;
                LeftMenuItem.Visible = false;
                CentrMenuItem.Visible = false;
                RightMenuItem.Visible = false;
                Separator6.Visible = false;
                TopMenuItem.Visible = false;
                MidMenuItem.Visible = false;
                BottomMenuItem.Visible = false;
                Separator7.Visible = false;
                HorizontMenuItem.Visible = true;
                VerticalMenuItem.Visible = true;
                EqMenuItem.Visible = false;
            }
            // Level and rotation items are hidden again; GroupButton_Click is where they were
            // shown.
            LevelMenuItem.Visible = false;
            RotateMenuItem.Visible = false;
        }

        /// <summary>
        /// The four level handlers pass the canvas's selected index and differ only in the
        /// enumActionLevel step.
        /// </summary>
        private void UpMenuItem_Click(object sender, EventArgs e)
        {
            graphPanel1.ChangeLevel(graphPanel1.IndexSelectEl, enumActionLevel.Up);
        }

        private void DownMenuItem_Click(object sender, EventArgs e)
        {
            graphPanel1.ChangeLevel(graphPanel1.IndexSelectEl, enumActionLevel.Down);
        }

        private void UpAllMenuItem_Click(object sender, EventArgs e)
        {
            graphPanel1.ChangeLevel(graphPanel1.IndexSelectEl, enumActionLevel.UpAll);
        }


        private void DownAllMenuItem_Click(object sender, EventArgs e)
        {
            graphPanel1.ChangeLevel(graphPanel1.IndexSelectEl, enumActionLevel.DownAll);
        }

        /// <summary>
        /// Each of the nine text alignment items copies its image and Tag onto the split button, so
        /// clicking the button's main part later reapplies the last choice through
        /// AllignTextButton_ButtonClick. The button changes even when the current element is not
        /// text.
        /// </summary>
        private void LeftTopMenuItem_Click(object sender, EventArgs e)
        {
            AllignTextButton.Image = LeftTopMenuItem.Image;
            AllignTextButton.Tag = LeftTopMenuItem.Tag;
            // Only TextHand and TextBD elements are treated as StringEl; other element types keep
            // their state.
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.AllignText = enumAllignText.LeftTop;
            }
        }

        private void CentrTopMenuItem_Click(object sender, EventArgs e)
        {
            AllignTextButton.Image = CentrTopMenuItem.Image;
            AllignTextButton.Tag = CentrTopMenuItem.Tag;
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.AllignText = enumAllignText.CenterTop;
            }
        }

        private void RightTopMenuItem_Click(object sender, EventArgs e)
        {
            AllignTextButton.Image = RightTopMenuItem.Image;
            AllignTextButton.Tag = RightTopMenuItem.Tag;
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.AllignText = enumAllignText.RightTop;
            }
        }

        private void LeftMidMenuItem_Click(object sender, EventArgs e)
        {
            AllignTextButton.Image = LeftMidMenuItem.Image;
            AllignTextButton.Tag = LeftMidMenuItem.Tag;
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.AllignText = enumAllignText.LeftCenter;
            }
        }

        private void CentrMidMenuItem_Click(object sender, EventArgs e)
        {
            AllignTextButton.Image = CentrMidMenuItem.Image;
            AllignTextButton.Tag = CentrMidMenuItem.Tag;
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.AllignText = enumAllignText.Center;
            }
        }

        private void RightMidMenuItem_Click(object sender, EventArgs e)
        {
            AllignTextButton.Image = RightMidMenuItem.Image;
            AllignTextButton.Tag = RightMidMenuItem.Tag;
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.AllignText = enumAllignText.RightCenter;
            }
        }

        private void LeftBottomMenuItem_Click(object sender, EventArgs e)
        {
            AllignTextButton.Image = LeftBottomMenuItem.Image;
            AllignTextButton.Tag = LeftBottomMenuItem.Tag;
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.AllignText = enumAllignText.LeftBottom;
            }
        }

        private void CentrBottomMenuItem_Click(object sender, EventArgs e)
        {
            AllignTextButton.Image = CentrBottomMenuItem.Image;
            AllignTextButton.Tag = CentrBottomMenuItem.Tag;
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.AllignText = enumAllignText.CenterBottom;
            }
        }

        private void RightBottomMenuItem_Click(object sender, EventArgs e)
        {
            AllignTextButton.Image = RightBottomMenuItem.Image;
            AllignTextButton.Tag = RightBottomMenuItem.Tag;
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.AllignText = enumAllignText.RightBottom;
            }
        }

        /// <summary>
        /// Reapplies the alignment last stored in the button's Tag. The Tag is copied unchanged
        /// from the menu items, so each item's Tag must convert to an integer that is a valid
        /// enumAllignText value.
        /// </summary>
        private void AllignTextButton_ButtonClick(object sender, EventArgs e)
        {
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.AllignText = (enumAllignText)Convert.ToInt32(AllignTextButton.Tag);
            }
        }

        private void flowLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
        }

        #region События

        /// <summary>
        /// Изменяет шрифт выделенного текстового элемента
        /// </summary>
        private void vFontComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing changes without a current element. While flLoadFontFromControl is set,
            // changes to the font controls are not written back to the element.
            if (graphPanel1.GetCurrentEl() == null) return;
            if (flLoadFontFromControl) return;
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
               
                // The style is built by OR-ing one flag per checked box: Bold and Italic checked
                // give Bold | Italic, and no box checked gives Regular.
                FontStyle f = FontStyle.Regular;
                if (checkBox6.Checked) f |= FontStyle.Bold;
                if (checkBox7.Checked) f |= FontStyle.Italic;
                if (checkBox8.Checked) f |= FontStyle.Underline;
                if (checkBox9.Checked) f |= FontStyle.Strikeout;

                // The size comes from comboBox1's selected item via Convert.ToDecimal, so its
                // items must hold numeric values such as 12. A new Font object is assigned to the
                // element.
                Font fo = new Font(vFontComboBox1.SelectedFont.Name, (float)Convert.ToDecimal(comboBox1.SelectedItem), f);
            
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.FontText= fo;

            }
        }


        /// <summary>
        /// Изменяет цвет шрифта выделенного текстового элемента
        /// </summary>
        private void vColorPicker3_SelectedColorChanged(object sender, EventArgs e)
        {

            // Same guards as the font handler: with no current element, or with
            // flLoadFontFromControl set, nothing is written.
            if (graphPanel1.GetCurrentEl() == null) return;
            if (flLoadFontFromControl) return;
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextHand || graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.TextBD)
            {
                StringEl el = graphPanel1.GetCurrentEl() as StringEl;
                el.ColorFont=vColorPicker3.SelectedColor;
            }


        
        }

        /// <summary>
        ///Вращение текущего элемента графика
        /// </summary>
        private void rMenuItem_Click(object sender, EventArgs e)
        {
            //Вращение
            ToolStripMenuItem it = sender as ToolStripMenuItem;
            // The angle comes from the clicked item's Tag, converted through double to float, so
            // every item using this handler needs a numeric Tag such as 90.
            if (it != null)
            {
                GraphEllement ge = graphPanel1.GetCurrentEl();
                if (ge != null)
                    ge.AngleRotate = (float)Convert.ToDouble(it.Tag);
            }
        }

      

        /// <summary>
        ///При нажатии на кнопку добавления зоны покрытия для иконки 
        /// </summary>
        private void ZoneButton_Click(object sender, EventArgs e)
        {
            //Если выбрана интерактивная иконка
            if (graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.IconAct)
            {
                // Switches the canvas into the add-coverage-area action and then calls
                // ConfigurationEditor. Other element types leave the action unchanged.
                graphPanel1.ActionEl = enumActionEl.addCoverageArea;
                ConfigurationEditor();
            }
        }

        /// <summary>
        ///При нажатий на кнопку выравнивания элементов 
        /// </summary>
        private void AlignElementsMenuItem_Click(object sender, EventArgs e)
        {
            //Выравнивание элементов
            ToolStripMenuItem it = sender as ToolStripMenuItem;
            if (it != null)
            {
                // The clicked item's Tag must convert to an integer that is a valid
                // enumAllignElements value.
                graphPanel1.AllignElements((enumAllignElements)Convert.ToInt32(it.Tag));
            }
        }

        /// <summary>
        ///При нажатии на кнопку выравнивание по размеру
        /// </summary>
        private void EqMenuItem_Click(object sender, EventArgs e)
        {
            //Выравнивание по размеру
            ToolStripMenuItem it = sender as ToolStripMenuItem;
            if (it != null)
            {
                // Same Tag convention as the alignment items, mapped to enumEqualSize.
                graphPanel1.EqualSize((enumEqualSize)Convert.ToInt32(it.Tag));
            }
        }
        /// <summary>
        /// При нажатии на кнопку мыши в режиме просмотра
        /// </summary>        
        private void graphPanel1_MouseClickEllement(object source, MouseEventArgs e, GraphEllement ge, int index)
        {
            // Passes the click on to the editor's own event, with this control as sender and
            // without the index. With mouseIconOnly set, only interactive icons get through.
            if (mouseIconOnly && ge.TypeEl != enumTypeGrahpElement.IconAct) return;
            if (MouseClickEllement != null) MouseClickEllement(this, e, ge);
        }
        /// <summary>
        /// При двойном нажатии на кнопку мыши в режиме просмотра
        /// </summary>
        private void graphPanel1_MouseDoubleClickEllement(object source, MouseEventArgs e, GraphEllement ge, int index)
        {
            // Same filter and forwarding as the single-click handler.
            if (mouseIconOnly && ge.TypeEl != enumTypeGrahpElement.IconAct) return;
            if (MouseDoubleClickEllement != null) MouseDoubleClickEllement(this, e, ge);
        }
        /// <summary>
        /// При нажатии и удержании кнопки мыши в режиме просмотра
        /// </summary>  
        private void graphPanel1_MouseDownEllement(object source, MouseEventArgs e, GraphEllement ge, int index)
        {
             // Before forwarding, a left press on an interactive icon in view mode opens a
             // read-only description popup. The rTB == null check allows only one popup at a time,
             // and graphPanel1_MouseUp disposes it.
             IconEl ic = ge as IconEl;
             if (ic != null)//Если иконка
             {
                 if (ic.TypeEl == enumTypeGrahpElement.IconAct)//Если интерактивная иконка
                 {
                     if (rTB == null && !graphPanel1.EditMode && e.Button == MouseButtons.Left && ic.DescrTextRTF != "")//если режим просмотра и нажата левая кнопка
                     {
                         rTB = new RichTextBox(); //тогда вызываем всплывающее окно с коротким описанием иконки
                         rTB.Width = 200;
                         rTB.Height = 100;
                         // The popup starts at the icon's right edge and moves to its left side
                         // when it would pass the visible part of the parent or the canvas's
                         // display rectangle. Example: with an OutRect from 800 to 900, a 200-wide
                         // popup and a visible width of 1000, 900 + 200 = 1100 overflows, so Left
                         // becomes 800 − 200 = 600.
                         rTB.Left = ic.OutRect.Right; //Указываем положение этого всплывающего окна
                         if (rTB.Left + rTB.Width > graphPanel1.Parent.Width - graphPanel1.Left ||
                             rTB.Left + rTB.Width > graphPanel1.DisplayRectangle.Right)
                         {
                             rTB.Left = ic.OutRect.Left - rTB.Width;
                         }
                         // Vertical placement follows the same rule: below the icon, or above it
                         // with Top = OutRect.Top − 100 when it would overflow.
                         rTB.Top = ic.OutRect.Bottom; //Указываем положение этого всплывающего окна
                         if (rTB.Top + rTB.Height > graphPanel1.Parent.Height - graphPanel1.Top ||
                             rTB.Top + rTB.Height > graphPanel1.DisplayRectangle.Bottom)
                         {
                             rTB.Top = ic.OutRect.Top - rTB.Height;
                         }
                         rTB.ScrollBars = RichTextBoxScrollBars.Vertical;
                         rTB.BackColor = SystemColors.Info;
                         rTB.Visible = true;
                         rTB.Enabled = true;
                         rTB.ReadOnly = true;
                         // The description is loaded as RTF, so DescrTextRTF must hold valid RTF
                         // text; RichTextBox raises an exception for anything else.
                         rTB.Rtf = ic.DescrTextRTF; 
                         rTB.BorderStyle = BorderStyle.FixedSingle;
                         // Setting Parent adds the configured popup to the canvas's controls,
                         // which is what makes it appear.
                         rTB.Parent = graphPanel1;
                     }
                 }
             }

             // Forwarding uses the same mouseIconOnly filter as the other mouse handlers, applied
             // after the popup step.
             if (mouseIconOnly && ge.TypeEl != enumTypeGrahpElement.IconAct) return;
             if (MouseDownEllement != null) MouseDownEllement(this, e, ge);
        }
        /// <summary>
        /// При отпускании кнопки мыши в режиме просмотра
        /// </summary>
        private void graphPanel1_MouseUpEllement(object source, MouseEventArgs e, GraphEllement ge, int index)
        {
            if (mouseIconOnly && ge.TypeEl != enumTypeGrahpElement.IconAct) return;
            if (MouseUpEllement != null) MouseUpEllement(this, e, ge);
        }
        /// <summary>
        /// Событие возникает когда добавлена новая зона покрытия
        /// </summary> 
        private void graphPanel1_AddedCoverageArea(object source, IconEl ic)
        {
            // Passes on the icon's id and its two selection flags rather than the icon itself.
            if (AddedCoverageArea != null) AddedCoverageArea(this, ic.IdEl, ic.Selected, ic.SelectedMark);
        }
        /// <summary>
        /// Обрабатывает перемещение панели GraphPanel при редактировании в EditMode (регулирует положение скролл области(panel2))
        /// </summary>
        private void graphPanel1_LocationChanged(object sender, EventArgs e)
        {
            // In edit mode a location change is accepted only while flMoov is set; any other
            // change that moves the canvas away from PozGP is answered by scrolling panel2 back.
            // The AutoScrollPosition setter takes positive offsets while a scrolled child sits at
            // negative coordinates, which is why PozGP is negated.
            if (!flMoov && graphPanel1.EditMode)
            {
                if (graphPanel1.Location.X != PozGP.X || graphPanel1.Location.Y != PozGP.Y)
                {
                    panel2.AutoScrollPosition = new Point(-PozGP.X, -PozGP.Y);
                }
            }
            else
            {
                if (flMoov && graphPanel1.EditMode)
                {
                    // The accepted position is stored so that later moves that were not allowed
                    // can be compared against it.
                    PozGP.X = graphPanel1.Location.X;
                    PozGP.Y = graphPanel1.Location.Y;
                }            
            }
            // flMoov is cleared after every location change, so each time it is set it allows
            // exactly one move.
            flMoov = false;
        }

        private void graphPanel1_Leave(object sender, EventArgs e)
        {
            // Losing focus, like the mouse leaving below, clears flMoov, so a permission set
            // earlier cannot apply to a later, unrelated move.
            flMoov = false;
        }


        private void graphPanel1_MouseLeave(object sender, EventArgs e)
        {
            flMoov = false;
        }

        /// <summary>
        /// При нажатии кнопки мыши на панели graphPanel в режиме просмотра
        /// </summary>
        private void graphPanel1_MouseDown(object sender, MouseEventArgs e)
        {            
              // The press point is kept in both modes, but dragging the canvas is armed only in
              // view mode. flMove here is separate from the flMoov used by the location handler.
              xDown = e.X;
              yDown = e.Y;
              if (!graphPanel1.EditMode) flMove = true;
              
        }


        /// <summary>
        /// При перемещении мыши по панели graphPanel в режиме просмотра
        /// </summary>
        private void graphPanel1_MouseMove(object sender, MouseEventArgs e)
        {

            if (!graphPanel1.EditMode && flMove)
            {
                // Moves by the offset from the press point to the current point: pressed at (100,
                // 100) and now at (90, 95), MoveGP gets (10, 5). A move event at the press point
                // itself is ignored.
                if (xDown != e.X || yDown != e.Y)
                { 
                 xMove = e.X;
                 yMove = e.Y;
                 MoveGP(xDown - xMove, yDown - yMove);
                }            
      
            }

        }

        /// <summary>
        /// При отжатии кнопки мыши на панели graphPanel в режиме просмотра
        /// </summary>
        private void graphPanel1_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends a view-mode drag and disposes any description popup. Focus returns to the
            // canvas so that its KeyDown zoom keys keep working.
            if (!graphPanel1.EditMode) flMove = false;
            if (rTB != null)
            {
                rTB.Dispose();//Закрываем всплывающее окно сописанием иконки
                rTB = null;
                graphPanel1.Focus();
            }
            // ConfigurationEditor is called after every release, in either mode.
            ConfigurationEditor();
        }
        /// <summary>
        /// Событие, возникающее при удалении одного или нескольких элементов (count - количество выделенных
        /// элементов, Cansel - устанавливается в true, если от удаления отказались)
        /// </summary>
        void graphPanel1_Deleting( object source,int count, ref bool Cansel, GraphEllement ge)
        {
            // With no selected elements there is nothing to confirm, and Cansel stays as it was
            // passed in.
            if (count < 1) return;
            // A non-null ge is a single element and is named in the question; a null ge leads to a
            // question that states the count instead.
            if (ge != null)
            {
                string question = "";
                switch (ge.TypeEl)
                {
                    case enumTypeGrahpElement.Arc:
                        question = "Выделена дуга";
                        break;
                    case enumTypeGrahpElement.Ellipse:
                        question = "Выделен элипс";
                        break;
                    // Fone gets an empty description, so its question starts with the period.
                    case enumTypeGrahpElement.Fone:
                        question = "";
                        break;
                    case enumTypeGrahpElement.Groupe:
                        question = "Выделена группа";
                        break;
                    case enumTypeGrahpElement.Icon:
                        question = "Выделен значек";
                        break;
                    case enumTypeGrahpElement.IconAct:
                        question = "Выделена интерактивная иконка";
                        IconEl icElem = ge as IconEl;
                        if (icElem!=null)
                        {
                            // For an interactive icon with Deleting subscribers, the decision is
                            // left to them and no message box is shown. Both flags start true, and
                            // deletion goes ahead only if both remain true; for example, a
                            // subscriber clearing flDeleteGrObject cancels it. Without
                            // subscribers, the usual question is shown.
                            if (Deleting != null)
                                {
                                    bool flDelete = true, flDeleteGrObject = true;
                                    Deleting(this, icElem, ref flDelete, ref flDeleteGrObject);
                                    Cansel = !(flDelete && flDeleteGrObject);
                                    return;
                                }
                        }
                        break;
                    case enumTypeGrahpElement.Line:
                        question = "Выделена линия";
                        break;
                    case enumTypeGrahpElement.PictureBD:
                        question = "Выделено графическое поле из базы данных";
                        break;
                    case enumTypeGrahpElement.PictureHand:
                        question = "Выделено изображение";
                        break;
                    case enumTypeGrahpElement.Pie:
                        question = "Выделен сектор";
                        break;
                    case enumTypeGrahpElement.Rectangle:
                        question = "Выделен прямоугольник";
                        break;
                    case enumTypeGrahpElement.MultyLine:
                        question = "Выделена кривая";
                        break;
                    case enumTypeGrahpElement.Region:
                        question = "Выделен произвольный многоугольник";
                        break; 
                    case enumTypeGrahpElement.TextBD:
                        question = "Выделено текстовое поле из базы данных";
                        break;
                    case enumTypeGrahpElement.TextHand:
                        question = "Выделено текстовое окно";
                        break;
                }
                // Answering No cancels the deletion; Yes leaves Cansel untouched.
                if (MessageBox.Show(question + ". \n\rУдалить?", "Вопрос", MessageBoxButtons.YesNo) == DialogResult.No) 
                    Cansel = true;
            }
            else
                // если выделено несколько элементов 
            if (MessageBox.Show("Выделено элементов - " + count + ". \n\rУдалить?", "Вопрос", MessageBoxButtons.YesNo) == DialogResult.No) 
               Cansel = true;
        }
        /// <summary>
        /// При нажатии кнопки на панели graphPanel
        /// </summary>
        private void graphPanel1_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.Add and Keys.Subtract are the numeric keypad plus and minus and give steps of
            // 5. PageUp and PageDown (Prior and Next) give steps of 30. Other keys do nothing.
            if (e.KeyCode == Keys.Add)//нажата кнопка "+"
                 Zoom(5);
            else if(e.KeyCode==Keys.Subtract)//нажата кнопка "-"
                 Zoom(-5);
            else if (e.KeyCode == Keys.Next)//нажата кнопка "Page Down"
                 Zoom(-30);      
            else if (e.KeyCode == Keys.Prior)//нажата кнопка "Page Up"
                Zoom(30);
        }
        /// <summary>
        /// При изменении количества выделенных объектов (обрабатывает доступные функции)
        /// </summary>
        private  void graphPanel1_ChangeSelected(object source, int CountSelectedEl)
        {
            // With more than one element selected, grouping is offered and ungroup is hidden.
            // Which alignment items show depends on whether a marked element exists, as in
            // UnGroupButton_Click.
            if (CountSelectedEl > 1)
            {
                GroupButton.Visible = true;
                if (UnGroupButton.Visible)
                    UnGroupButton.Visible = false;
                if (graphPanel1.GetSelectedMarkEl() != null)
                {
                    FormatingButton.Enabled = true;
                    AllignMenuItem.Visible = true;
                    LeftMenuItem.Visible = true;
                    CentrMenuItem.Visible = true;
                    RightMenuItem.Visible = true;
                    Separator6.Visible = true;
                    TopMenuItem.Visible = true;
                    MidMenuItem.Visible = true;
                    BottomMenuItem.Visible = true;
                    Separator7.Visible = false;
                    HorizontMenuItem.Visible = false;
                    VerticalMenuItem.Visible = false;
                    EqMenuItem.Visible = true;
                    
                }
                else
                {
                    FormatingButton.Enabled = true;
                    AllignMenuItem.Visible = true;
                    LeftMenuItem.Visible = false;
                    CentrMenuItem.Visible = false;
                    RightMenuItem.Visible = false;
                    Separator6.Visible = false;
                    TopMenuItem.Visible = false;
                    MidMenuItem.Visible = false;
                    BottomMenuItem.Visible = false;
                    Separator7.Visible = false;
                    HorizontMenuItem.Visible = true;
                    VerticalMenuItem.Visible = true;
                    EqMenuItem.Visible = false;
                }
                LevelMenuItem.Visible= false;
                RotateMenuItem.Visible= false;
                DelButton.Enabled = true;
            }
            else if (CountSelectedEl == 1)
            {
                // A single selected element gets only horizontal and vertical alignment;
                // UnGroupButton's visibility is not changed in this branch.
                GroupButton.Visible = false;
                FormatingButton.Enabled = true;
                AllignMenuItem.Visible = true;
                LeftMenuItem.Visible = false;
                CentrMenuItem.Visible = false;
                RightMenuItem.Visible = false;
                Separator6.Visible = false;
                TopMenuItem.Visible = false;
                MidMenuItem.Visible = false;
                BottomMenuItem.Visible = false;
                Separator7.Visible = false;
                HorizontMenuItem.Visible = true;
                VerticalMenuItem.Visible = true;
                EqMenuItem.Visible = false;
                LevelMenuItem.Visible = false;
                RotateMenuItem.Visible = false;
                DelButton.Enabled = true;
            }
            else if (CountSelectedEl < 1)
            {
                // With nothing selected, formatting and deletion are disabled; the individual
                // alignment sub-items are not touched here.
                GroupButton.Visible = false;
                FormatingButton.Enabled = false;
                AllignMenuItem.Visible = false;
                EqMenuItem.Visible = false;
                LevelMenuItem.Visible = false;
                RotateMenuItem.Visible = false;
                DelButton.Enabled = false;
            }
        }

       #endregion

    }
}
