using System.Windows.Forms;

namespace Ixtario.Controls
{
    /// <summary>
    /// Форма меню графического редактора (поле fm редактора; редактор её не показывает)
    /// </summary>
    public class frmMenu : Form
    {
    }
}
