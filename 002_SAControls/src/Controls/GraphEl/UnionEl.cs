/*
 * Groups several elements so they are drawn, printed, hit-tested and moved together. Each added
 * child gets this group as Parent and shares its panel. Line and rectangle children then add the
 * group's rotation about the group's OutRect centre to their own transforms. DrawEl draws the
 * children first and derives OutRect from their rotated bounds, so OutRect and the single handle
 * are current only after a draw. GEToArray nests the children's records behind a length prefix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Drawing.Drawing2D;

namespace Ixtario.Controls
{
    /// <summary>
    /// Объединение графических элементов
    /// </summary>
    [Serializable]
    public class UnionEl : GraphEllement
    {
        public UnionEl(int idEl)
        {
            this.idEl = idEl;
            typeEl = enumTypeGrahpElement.Groupe;
            sizePen = 0;
            colorBorder = Color.Transparent;
            colorBack = Color.Transparent;
            // The group has no border or fill of its own: pen width 0 and transparent colours.
            graphObjects = new List<GraphEllement>();
        }
        public override GraphEllement CopyEl()
        {
            // Panel and angle are set before children are added, so AddGraphElement hands each
            // child copy this copy's panel and reparents it to the copy.
            UnionEl gCopy = new UnionEl(idEl)
            {
                AngleRotate = AngleRotate,              
                CurrentGraphPanel = CurrentGraphPanel
            };
            foreach (GraphEllement ge in graphObjects)
            {
                gCopy.AddGraphElement( ge.CopyEl());
            }
            gCopy.isEdit = false;
            gCopy.NummCornerRect =-1;
            gCopy.Parent =null;
            gCopy.selected = false;
            return gCopy;
        }
        /// <summary>
        /// Список объекты в объединении (копия)
        /// </summary>
        public List<GraphEllement> GraphObjects
        {
            get
            {
                // Returns a new list: adding or removing items there leaves the group unchanged,
                // though the items are the same element objects.
                List<GraphEllement> graphObjectsCopy = graphObjects.ToList<GraphEllement>();
                return graphObjectsCopy;
            }
        }
        public void AddGraphElement(GraphEllement gEl)
        {
            // Panel and Parent are assigned first, but the list stores only elements whose type
            // comes before ElProgres in the enum.
            gEl.CurrentGraphPanel = CurrentGraphPanel;          
            gEl.Parent = this;
            if (gEl.TypeEl < enumTypeGrahpElement.ElProgres)
            {
                graphObjects.Add(gEl);
            }
        }
        public override bool ContainsInEl(int x, int y)
        {
            bool retVal = false;
            // Returns true if any child contains the point. The scan runs from the last child back
            // and stops at the first hit.
            for (int ii = graphObjects.Count - 1; ii >= 0; ii--)
            {
                GraphEllement ge = graphObjects[ii];
                if (ge.ContainsInEl(x, y))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
        public override void Action(enumActionEl actionEll, int nummCornerRect, int xDown, int yDown, int xMove, int yMove)
        {
            // Only an action on the body (-1) reaches the children, each with the same arguments.
            // Any other handle index leaves the group unchanged.
            if (nummCornerRect == -1)
            {
                foreach (GraphEllement ge in graphObjects)
                {
                    ge.Action(actionEll, nummCornerRect, xDown, yDown, xMove, yMove);
                }
            }
            else
            {
            }
        }
        /// <summary>
        /// Reads OutRect, so DrawEl calls it only after recomputing OutRect. The group has one
        /// handle, placed 5 pixels up and left of OutRect's corner.
        /// </summary>
        internal override void calkActionRectangle()
        {
            int rectSize = 6;
            int cornerRectHalf = rectSize / 2;
            int cornerRectLess1 = rectSize - 1;

            int xP = (OutRect.Right - OutRect.X) / 2 - cornerRectHalf;
            int yP = (OutRect.Bottom - OutRect.Y) / 2 - cornerRectHalf;

            cornerEl = new RectangleF[1];
            // 0 - Угловая точка фигуры (левый вержний угол внешнего прямоугольника)
            cornerEl[0] = new RectangleF(OutRect.X - cornerRectLess1, OutRect.Y - cornerRectLess1, rectSize, rectSize);
        }
        public override void DrawEl(Graphics g)
        {
            GraphicsPath graph = new GraphicsPath();
            foreach (GraphEllement ge in graphObjects)
            {
                // Each child draws with its own transform and resets g. A child reads this group's
                // OutRect for its parent rotation before OutRect is recomputed below, so that
                // centre comes from the previous draw.
                ge.DrawEl(g);
                Matrix mt = new Matrix();
                // The child's OutRect corners are turned by the child's own angle about their
                // centre and added as a polygon, so the group bounds cover rotated children.
                mt.RotateAt(ge.AngleRotate, new PointF(ge.OutRect.X + ge.OutRect.Width / 2, ge.OutRect.Y + ge.OutRect.Height / 2), MatrixOrder.Append);
                Point[] pUn = new Point[4];
                pUn[0] = new Point(ge.OutRect.X, ge.OutRect.Y);
                pUn[1] = new Point(ge.OutRect.Right, ge.OutRect.Y);
                pUn[2] = new Point(ge.OutRect.Right, ge.OutRect.Bottom);
                pUn[3] = new Point(ge.OutRect.X, ge.OutRect.Bottom);
                mt.TransformPoints(pUn);
                graph.AddPolygon(pUn);
                mt.Reset();
                mt.Dispose();
                mt = null;
            }
            RectangleF boundGarph = graph.GetBounds();
            this.OutRect = new Rectangle((int)boundGarph.X
                                        , (int)boundGarph.Y
                                        , (int)boundGarph.Width
                                        , (int)boundGarph.Height);

            calkActionRectangle();

            Matrix matrix = new Matrix();
            // The group's matrix is set only for base.DrawEl, because the children have already
            // drawn.
            matrix.RotateAt(AngleRotate, new PointF(OutRect.X + OutRect.Width / 2, OutRect.Y + OutRect.Height / 2), MatrixOrder.Append);
            if (!CurrentGraphPanel.EditMode)
            {
                matrix.Scale((float)CurrentGraphPanel.Width / CurrentGraphPanel.BeginWidth
                                            , (float)CurrentGraphPanel.Height / CurrentGraphPanel.BeginHeight
                                            , System.Drawing.Drawing2D.MatrixOrder.Append);
            }

            g.MultiplyTransform(matrix);
            
            base.DrawEl(g);
            g.ResetTransform();

            matrix.Dispose();
            matrix = null;
        }
        public override void PrintEl(Graphics g, float offsetX, float offsetY, float kScale)
        {
            foreach (GraphEllement ge in graphObjects)
            {
                // Each child prints itself and picks up the group's rotation through Parent.
                ge.PrintEl(g, offsetX, offsetY, kScale);
            }
        }
        /// <summary>
        /// Перевод элемента в массив битов
        /// </summary>
        /// <returns></returns>
        public override byte[] GEToArray()
        {
            List<byte> listByte = new List<byte>();
            // первый байт - вид элемента
            listByte.Add((byte)typeEl);
            //далее все эуежменты, входящие в объед
            List<byte> lb = new List<byte>();
            foreach (GraphEllement ge in graphObjects)
            { lb.AddRange(ge.GEToArray()); }
            //размер массива
            listByte.AddRange(BitConverter.GetBytes((int)lb.Count));
            listByte.AddRange(lb.ToArray());            
            return listByte.ToArray();
        }
    }
}
