/*
 * Holds the read-only data for one icon template: a class id, an interaction flag, an image, a
 * display name and a tooltip, all fixed by the constructor.
 */
using System;
using System.Drawing;

namespace Ixtario.Controls
{
    // Шаблон элемента IconEl
    [Serializable]
    public class TemplateIcon
    {
        protected int idClass;
        protected bool flInteract;
        /// <summary>
        /// The Bitmap reference is stored as given, so the template shares the caller's bitmap
        /// instead of copying it.
        /// </summary>
        protected Bitmap bmp;
        protected string name;		// для вывода имени элемента в treeView
        protected string toolTip;	// подсказка на элементе после наведения курсора

        public TemplateIcon(int idCl, bool flInter, Bitmap b, string nam, string toolT)
        {
            idClass = idCl;
            flInteract = flInter;
            bmp = b;
            name = nam;
            toolTip = toolT;
        }

        public int IdClass
        {
            get { return idClass; }
        }

        public bool FlInteract
        {
            get { return flInteract; }
        }

        public Bitmap Bmp
        {
            get { return bmp; }
        }

        public string Name
        {
            get { return name; }
        }

        public string ToolTip
        {
            get { return toolTip; }
        }
    }   // end TemplateIcon
}
