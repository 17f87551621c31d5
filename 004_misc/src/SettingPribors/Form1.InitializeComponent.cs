/*
 * Builds the main window's menus, toolbars, status bar and seven tabbed grid pages, and wires
 * their events to the form's handlers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Ixtario.Controls;
using System.Threading;
using System.Data;



using SettingPribors.Properties;
using VIBlend.Utilities;
using VIBlend.WinForms.Controls;
using VIBlend.WinForms.DataGridView;

namespace SettingPribors
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Layout is suspended on the containers before their properties are set and resumed at the
        /// end, so layout runs once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization1 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization2 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization11 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization17 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization22 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization23 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization32 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization35 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization39 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            VIBlend.WinForms.DataGridView.DataGridLocalization dataGridLocalization40 = new VIBlend.WinForms.DataGridView.DataGridLocalization();
            VIBlend.WinForms.Controls.vToolStripProfessionalRenderer vToolStripProfessionalRenderer1 = new VIBlend.WinForms.Controls.vToolStripProfessionalRenderer();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.файлToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmSelectDB = new System.Windows.Forms.ToolStripMenuItem();
            this.записатьВПриборToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.записатьВПриборToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.загрузитьИзАрхиваToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сохранитьВАрхивToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.печатьКарточкиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.конфигурацияToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.основныеНастройкиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.шлейфыToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ключиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.радиоустройстваToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.коммуникаторToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.состоянияToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сервисToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.WriteSoftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.проверкаОбновленийToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.помощToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.infoCom = new System.Windows.Forms.ToolStripStatusLabel();
            this.infoIdentif = new System.Windows.Forms.ToolStripStatusLabel();
            this.infoFW = new System.Windows.Forms.ToolStripStatusLabel();
            this.infoHW = new System.Windows.Forms.ToolStripStatusLabel();
            this.infoRR = new System.Windows.Forms.ToolStripStatusLabel();
            this.infoKomm1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.infoKomm2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.infoLoad = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imgListIconHS = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timerInterface = new System.Windows.Forms.Timer(this.components);
            this.timerFindKomm = new System.Windows.Forms.Timer(this.components);
            this.vTabControl2 = new VIBlend.WinForms.Controls.vTabControl();
            this.vTabPage8 = new VIBlend.WinForms.Controls.vTabPage();
            this.DGVGenParamm = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.vTabPage9 = new VIBlend.WinForms.Controls.vTabPage();
            this.DGVSHParamm = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.vTabPage10 = new VIBlend.WinForms.Controls.vTabPage();
            this.vLabelInfoKey = new VIBlend.WinForms.Controls.vLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.DGVPartition = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.sCKey = new System.Windows.Forms.SplitContainer();
            this.btFindKey = new VIBlend.WinForms.Controls.vButton();
            this.btDelKey = new VIBlend.WinForms.Controls.vButton();
            this.btAddKeyRR = new VIBlend.WinForms.Controls.vButton();
            this.btAddKey = new VIBlend.WinForms.Controls.vButton();
            this.DGVKey = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.vTabPage1 = new VIBlend.WinForms.Controls.vTabPage();
            this.vGroupBox3 = new VIBlend.WinForms.Controls.vGroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.vGroupBox1 = new VIBlend.WinForms.Controls.vGroupBox();
            this.vButton1 = new VIBlend.WinForms.Controls.vButton();
            this.vLabel1 = new VIBlend.WinForms.Controls.vLabel();
            this.cbZ = new VIBlend.WinForms.Controls.vComboBox();
            this.vLabel2 = new VIBlend.WinForms.Controls.vLabel();
            this.cbP = new VIBlend.WinForms.Controls.vComboBox();
            this.vGroupBox2 = new VIBlend.WinForms.Controls.vGroupBox();
            this.DGVDeviceZone = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.vTabPage11 = new VIBlend.WinForms.Controls.vTabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelReservKomm = new VIBlend.WinForms.Controls.vPanel();
            this.DGVKomm2 = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.vLabel7 = new VIBlend.WinForms.Controls.vLabel();
            this.panelGennKomm = new VIBlend.WinForms.Controls.vPanel();
            this.DGVKomm1 = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.vLabel4 = new VIBlend.WinForms.Controls.vLabel();
            this.vTPMap = new VIBlend.WinForms.Controls.vTabPage();
            this.panelMap = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.LVListMaps = new System.Windows.Forms.ListView();
            this.label3 = new System.Windows.Forms.Label();
            this.btDeleteMap = new VIBlend.WinForms.Controls.vButton();
            this.btCreateMap = new VIBlend.WinForms.Controls.vButton();
            this.graphEditor2 = new Ixtario.Controls.GraphEditor();
            this.vTabPage12 = new VIBlend.WinForms.Controls.vTabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.PStateGen = new VIBlend.WinForms.Controls.vPanel();
            this.DGVStateGenParamm = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.vLabel3 = new VIBlend.WinForms.Controls.vLabel();
            this.PStateKomm = new VIBlend.WinForms.Controls.vPanel();
            this.DGVStateLine = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.vLabel5 = new VIBlend.WinForms.Controls.vLabel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.PStateDeviceRR = new VIBlend.WinForms.Controls.vPanel();
            this.DGVStateDeviceRR = new VIBlend.WinForms.DataGridView.vDataGridView();
            this.vLabel6 = new VIBlend.WinForms.Controls.vLabel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.ilTemp = new System.Windows.Forms.ImageList(this.components);
            this.btUpdate = new VIBlend.WinForms.Controls.vButton();
            this.vToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.vStripsRenderer1 = new VIBlend.WinForms.Controls.vStripsRenderer(this.components);
            this.infoProgressBar = new VIBlend.WinForms.Controls.vProgressBar();
            this.labelInfo = new VIBlend.WinForms.Controls.vLabel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.labNummPribor = new VIBlend.WinForms.Controls.vLabel();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.vTabControl2.SuspendLayout();
            this.vTabPage8.SuspendLayout();
            this.vTabPage9.SuspendLayout();
            this.vTabPage10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sCKey)).BeginInit();
            this.sCKey.Panel1.SuspendLayout();
            this.sCKey.Panel2.SuspendLayout();
            this.sCKey.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.vGroupBox3.SuspendLayout();
            this.vGroupBox1.SuspendLayout();
            this.vGroupBox2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.vTabPage11.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelReservKomm.Content.SuspendLayout();
            this.panelReservKomm.SuspendLayout();
            this.panelGennKomm.Content.SuspendLayout();
            this.panelGennKomm.SuspendLayout();
            this.vTPMap.SuspendLayout();
            this.panelMap.SuspendLayout();
            this.panel2.SuspendLayout();
            this.vTabPage12.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.PStateGen.Content.SuspendLayout();
            this.PStateGen.SuspendLayout();
            this.PStateKomm.Content.SuspendLayout();
            this.PStateKomm.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.PStateDeviceRR.Content.SuspendLayout();
            this.PStateDeviceRR.SuspendLayout();
            this.infoProgressBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.файлToolStripMenuItem,
            this.конфигурацияToolStripMenuItem,
            this.сервисToolStripMenuItem,
            this.помощToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1359, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // файлToolStripMenuItem
            // 
            this.файлToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator5,
            this.tsmSelectDB,
            this.записатьВПриборToolStripMenuItem,
            this.записатьВПриборToolStripMenuItem1,
            this.toolStripMenuItem2,
            this.загрузитьИзАрхиваToolStripMenuItem,
            this.сохранитьВАрхивToolStripMenuItem,
            this.toolStripMenuItem1,
            this.печатьКарточкиToolStripMenuItem,
            this.toolStripMenuItem3,
            this.ExitToolStripMenuItem});
            this.файлToolStripMenuItem.Name = "файлToolStripMenuItem";
            this.файлToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.файлToolStripMenuItem.Text = "Файл";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(181, 6);
            // 
            // tsmSelectDB
            // 
            this.tsmSelectDB.Name = "tsmSelectDB";
            this.tsmSelectDB.Size = new System.Drawing.Size(184, 22);
            this.tsmSelectDB.Text = "Выбрать базу";
            this.tsmSelectDB.Click += new System.EventHandler(this.tsmSelectDB_Click);
            // 
            // записатьВПриборToolStripMenuItem
            // 
            this.записатьВПриборToolStripMenuItem.Enabled = false;
            this.записатьВПриборToolStripMenuItem.Name = "записатьВПриборToolStripMenuItem";
            this.записатьВПриборToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.записатьВПриборToolStripMenuItem.Text = "Считать из прибора";
            this.записатьВПриборToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // записатьВПриборToolStripMenuItem1
            // 
            this.записатьВПриборToolStripMenuItem1.Enabled = false;
            this.записатьВПриборToolStripMenuItem1.Name = "записатьВПриборToolStripMenuItem1";
            this.записатьВПриборToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
            this.записатьВПриборToolStripMenuItem1.Text = "Записать в прибор";
            this.записатьВПриборToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(181, 6);
            // 
            // загрузитьИзАрхиваToolStripMenuItem
            // 
            this.загрузитьИзАрхиваToolStripMenuItem.Enabled = false;
            this.загрузитьИзАрхиваToolStripMenuItem.Name = "загрузитьИзАрхиваToolStripMenuItem";
            this.загрузитьИзАрхиваToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.загрузитьИзАрхиваToolStripMenuItem.Text = "Загрузить из архива";
            this.загрузитьИзАрхиваToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // сохранитьВАрхивToolStripMenuItem
            // 
            this.сохранитьВАрхивToolStripMenuItem.Enabled = false;
            this.сохранитьВАрхивToolStripMenuItem.Name = "сохранитьВАрхивToolStripMenuItem";
            this.сохранитьВАрхивToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.сохранитьВАрхивToolStripMenuItem.Text = "Сохранить в архив";
            this.сохранитьВАрхивToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(181, 6);
            // 
            // печатьКарточкиToolStripMenuItem
            // 
            this.печатьКарточкиToolStripMenuItem.Enabled = false;
            this.печатьКарточкиToolStripMenuItem.Name = "печатьКарточкиToolStripMenuItem";
            this.печатьКарточкиToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.печатьКарточкиToolStripMenuItem.Text = "Печать карточки";
            this.печатьКарточкиToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(181, 6);
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Image = global::SettingPribors.Properties.Resources.Delete;
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.ExitToolStripMenuItem.Text = "Выход";
            this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // конфигурацияToolStripMenuItem
            // 
            this.конфигурацияToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.основныеНастройкиToolStripMenuItem,
            this.шлейфыToolStripMenuItem,
            this.ключиToolStripMenuItem,
            this.радиоустройстваToolStripMenuItem,
            this.коммуникаторToolStripMenuItem,
            this.состоянияToolStripMenuItem});
            this.конфигурацияToolStripMenuItem.Enabled = false;
            this.конфигурацияToolStripMenuItem.Name = "конфигурацияToolStripMenuItem";
            this.конфигурацияToolStripMenuItem.Size = new System.Drawing.Size(100, 20);
            this.конфигурацияToolStripMenuItem.Text = "Конфигурация";
            // 
            // основныеНастройкиToolStripMenuItem
            // 
            this.основныеНастройкиToolStripMenuItem.Name = "основныеНастройкиToolStripMenuItem";
            this.основныеНастройкиToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.основныеНастройкиToolStripMenuItem.Text = "Основные настройки";
            this.основныеНастройкиToolStripMenuItem.Click += new System.EventHandler(this.основныеНастройкиToolStripMenuItem_Click);
            // 
            // шлейфыToolStripMenuItem
            // 
            this.шлейфыToolStripMenuItem.Name = "шлейфыToolStripMenuItem";
            this.шлейфыToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.шлейфыToolStripMenuItem.Text = "Зоны";
            this.шлейфыToolStripMenuItem.Click += new System.EventHandler(this.шлейфыToolStripMenuItem_Click);
            // 
            // ключиToolStripMenuItem
            // 
            this.ключиToolStripMenuItem.Name = "ключиToolStripMenuItem";
            this.ключиToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.ключиToolStripMenuItem.Text = "Ключи";
            this.ключиToolStripMenuItem.Click += new System.EventHandler(this.ключиToolStripMenuItem_Click);
            // 
            // радиоустройстваToolStripMenuItem
            // 
            this.радиоустройстваToolStripMenuItem.Name = "радиоустройстваToolStripMenuItem";
            this.радиоустройстваToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.радиоустройстваToolStripMenuItem.Text = "Радиоустройства";
            this.радиоустройстваToolStripMenuItem.Click += new System.EventHandler(this.радиоустройстваToolStripMenuItem_Click);
            // 
            // коммуникаторToolStripMenuItem
            // 
            this.коммуникаторToolStripMenuItem.Name = "коммуникаторToolStripMenuItem";
            this.коммуникаторToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.коммуникаторToolStripMenuItem.Text = "Коммуникатор";
            this.коммуникаторToolStripMenuItem.Click += new System.EventHandler(this.коммуникаторToolStripMenuItem_Click);
            // 
            // состоянияToolStripMenuItem
            // 
            this.состоянияToolStripMenuItem.Name = "состоянияToolStripMenuItem";
            this.состоянияToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.состоянияToolStripMenuItem.Text = "Состояния";
            this.состоянияToolStripMenuItem.Click += new System.EventHandler(this.состоянияToolStripMenuItem_Click);
            // 
            // сервисToolStripMenuItem
            // 
            this.сервисToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WriteSoftToolStripMenuItem,
            this.проверкаОбновленийToolStripMenuItem});
            this.сервисToolStripMenuItem.Enabled = false;
            this.сервисToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.сервисToolStripMenuItem.Name = "сервисToolStripMenuItem";
            this.сервисToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.сервисToolStripMenuItem.Text = "Сервис";
            // 
            // WriteSoftToolStripMenuItem
            // 
            this.WriteSoftToolStripMenuItem.Name = "WriteSoftToolStripMenuItem";
            this.WriteSoftToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.WriteSoftToolStripMenuItem.Text = "Перепрошить прибор";
            this.WriteSoftToolStripMenuItem.Click += new System.EventHandler(this.WriteSoftToolStripMenuItem_Click);
            // 
            // проверкаОбновленийToolStripMenuItem
            // 
            this.проверкаОбновленийToolStripMenuItem.Name = "проверкаОбновленийToolStripMenuItem";
            this.проверкаОбновленийToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.проверкаОбновленийToolStripMenuItem.Text = "Проверка обновлений";
            this.проверкаОбновленийToolStripMenuItem.Click += new System.EventHandler(this.UpdateSoftToolStripMenuItem_Click);
            // 
            // помощToolStripMenuItem
            // 
            this.помощToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AboutToolStripMenuItem});
            this.помощToolStripMenuItem.Name = "помощToolStripMenuItem";
            this.помощToolStripMenuItem.Size = new System.Drawing.Size(68, 20);
            this.помощToolStripMenuItem.Text = "Помощь";
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.AboutToolStripMenuItem.Text = "О программе";
            this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.infoCom,
            this.infoIdentif,
            this.infoFW,
            this.infoHW,
            this.infoRR,
            this.infoKomm1,
            this.infoKomm2,
            this.infoLoad});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 648);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1359, 25);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // infoCom
            // 
            this.infoCom.AutoSize = false;
            this.infoCom.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.infoCom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.infoCom.Name = "infoCom";
            this.infoCom.Size = new System.Drawing.Size(180, 20);
            this.infoCom.Text = " ";
            this.infoCom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // infoIdentif
            // 
            this.infoIdentif.AutoSize = false;
            this.infoIdentif.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.infoIdentif.Name = "infoIdentif";
            this.infoIdentif.Size = new System.Drawing.Size(230, 20);
            this.infoIdentif.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // infoFW
            // 
            this.infoFW.AutoSize = false;
            this.infoFW.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.infoFW.Name = "infoFW";
            this.infoFW.Size = new System.Drawing.Size(150, 20);
            this.infoFW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // infoHW
            // 
            this.infoHW.AutoSize = false;
            this.infoHW.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.infoHW.Name = "infoHW";
            this.infoHW.Size = new System.Drawing.Size(150, 20);
            this.infoHW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // infoRR
            // 
            this.infoRR.AutoSize = false;
            this.infoRR.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.infoRR.Name = "infoRR";
            this.infoRR.Size = new System.Drawing.Size(160, 20);
            this.infoRR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // infoKomm1
            // 
            this.infoKomm1.AutoSize = false;
            this.infoKomm1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.infoKomm1.Name = "infoKomm1";
            this.infoKomm1.Size = new System.Drawing.Size(180, 20);
            this.infoKomm1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // infoKomm2
            // 
            this.infoKomm2.AutoSize = false;
            this.infoKomm2.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.infoKomm2.Name = "infoKomm2";
            this.infoKomm2.Size = new System.Drawing.Size(180, 20);
            this.infoKomm2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // infoLoad
            // 
            this.infoLoad.AutoSize = false;
            this.infoLoad.Name = "infoLoad";
            this.infoLoad.Size = new System.Drawing.Size(200, 20);
            this.infoLoad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStrip2
            // 
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton4,
            this.toolStripSeparator1,
            this.toolStripButton2,
            this.toolStripButton7,
            this.toolStripSeparator2,
            this.toolStripSeparator4,
            this.toolStripButton6,
            this.toolStripLabel2});
            this.toolStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip2.Location = new System.Drawing.Point(0, 24);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1359, 39);
            this.toolStrip2.TabIndex = 8;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Enabled = false;
            this.toolStripButton1.Image = global::SettingPribors.Properties.Resources.из_прибора;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton1.Text = "toolStripButton1";
            this.toolStripButton1.ToolTipText = "Считать из прибора";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Enabled = false;
            this.toolStripButton4.Image = global::SettingPribors.Properties.Resources.в_прибор;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton4.Text = "toolStripButton4";
            this.toolStripButton4.ToolTipText = "Записать в прибор";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::SettingPribors.Properties.Resources.из_архива;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton2.Text = "toolStripButton2";
            this.toolStripButton2.ToolTipText = "Загрузить из архива";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton7.Image = global::SettingPribors.Properties.Resources.в_архив;
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton7.Text = "toolStripButton7";
            this.toolStripButton7.ToolTipText = "Сохранить в архив";
            this.toolStripButton7.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = global::SettingPribors.Properties.Resources.печать;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton6.Text = "toolStripButton6";
            this.toolStripButton6.ToolTipText = "Печать карточки";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(259, 36);
            this.toolStripLabel2.Text = "                                                                                    ";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "inPribor.png");
            this.imageList1.Images.SetKeyName(1, "toPribor.png");
            this.imageList1.Images.SetKeyName(2, "addKey.png");
            // 
            // imgListIconHS
            // 
            this.imgListIconHS.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListIconHS.ImageStream")));
            this.imgListIconHS.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListIconHS.Images.SetKeyName(0, "Note0");
            this.imgListIconHS.Images.SetKeyName(1, "Note1");
            this.imgListIconHS.Images.SetKeyName(2, "NumPcn0");
            this.imgListIconHS.Images.SetKeyName(3, "NumPcn1");
            this.imgListIconHS.Images.SetKeyName(4, "Mode3");
            this.imgListIconHS.Images.SetKeyName(5, "Mode2");
            this.imgListIconHS.Images.SetKeyName(6, "Mode0");
            this.imgListIconHS.Images.SetKeyName(7, "Mode1");
            this.imgListIconHS.Images.SetKeyName(8, "DelSet0");
            this.imgListIconHS.Images.SetKeyName(9, "DelSet1");
            this.imgListIconHS.Images.SetKeyName(10, "DelSet2");
            this.imgListIconHS.Images.SetKeyName(11, "DelSet3");
            this.imgListIconHS.Images.SetKeyName(12, "Silent0");
            this.imgListIconHS.Images.SetKeyName(13, "Silent1");
            this.imgListIconHS.Images.SetKeyName(14, "DelSir0");
            this.imgListIconHS.Images.SetKeyName(15, "DelSir1");
            this.imgListIconHS.Images.SetKeyName(16, "DelSirZv0");
            this.imgListIconHS.Images.SetKeyName(17, "DelSirZv1");
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timerInterface
            // 
            this.timerInterface.Interval = 500;
            this.timerInterface.Tick += new System.EventHandler(this.timerInterface_Tick);
            // 
            // timerFindKomm
            // 
            this.timerFindKomm.Tick += new System.EventHandler(this.timerFindKomm_Tick);
            // 
            // vTabControl2
            // 
            this.vTabControl2.AllowAnimations = true;
            this.vTabControl2.AutoSize = true;
            this.vTabControl2.Controls.Add(this.vTabPage8);
            this.vTabControl2.Controls.Add(this.vTabPage9);
            this.vTabControl2.Controls.Add(this.vTabPage10);
            this.vTabControl2.Controls.Add(this.vTabPage1);
            this.vTabControl2.Controls.Add(this.vTabPage11);
            this.vTabControl2.Controls.Add(this.vTPMap);
            this.vTabControl2.Controls.Add(this.vTabPage12);
            this.vTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabControl2.Location = new System.Drawing.Point(0, 63);
            this.vTabControl2.Name = "vTabControl2";
            this.vTabControl2.Padding = new System.Windows.Forms.Padding(0, 45, 0, 0);
            this.vTabControl2.Size = new System.Drawing.Size(1359, 585);
            this.vTabControl2.TabAlignment = VIBlend.WinForms.Controls.vTabPageAlignment.Top;
            this.vTabControl2.TabIndex = 6;
            this.vTabControl2.TabPages.Add(this.vTabPage8);
            this.vTabControl2.TabPages.Add(this.vTabPage9);
            this.vTabControl2.TabPages.Add(this.vTabPage10);
            this.vTabControl2.TabPages.Add(this.vTabPage1);
            this.vTabControl2.TabPages.Add(this.vTabPage11);
            this.vTabControl2.TabPages.Add(this.vTPMap);
            this.vTabControl2.TabPages.Add(this.vTabPage12);
            this.vTabControl2.TabsAreaBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(230)))), ((int)(((byte)(232)))));
            this.vTabControl2.TabsShape = VIBlend.WinForms.Controls.TabsShape.Shape3D;
            this.vTabControl2.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.vTabControl2.SelectedIndexChanged += new System.EventHandler(this.vTabControl2_SelectedIndexChanged);
            this.vTabControl2.Resize += new System.EventHandler(this.vTabControl2_Resize);
            // 
            // vTabPage8
            // 
            this.vTabPage8.AutoSize = true;
            this.vTabPage8.BackColor = System.Drawing.Color.Silver;
            this.vTabPage8.Controls.Add(this.DGVGenParamm);
            this.vTabPage8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabPage8.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage8.Location = new System.Drawing.Point(0, 45);
            this.vTabPage8.Name = "vTabPage8";
            this.vTabPage8.Padding = new System.Windows.Forms.Padding(0);
            this.vTabPage8.SelectedTextFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage8.Size = new System.Drawing.Size(1359, 540);
            this.vTabPage8.TabIndex = 3;
            this.vTabPage8.Text = "Основные настройки";
            this.vTabPage8.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage8.TooltipText = "TabPage";
            this.vTabPage8.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.vTabPage8.Visible = false;
            // 
            // DGVGenParamm
            // 
            this.DGVGenParamm.AllowAnimations = true;
            this.DGVGenParamm.AllowCellMerge = true;
            this.DGVGenParamm.AllowClipDrawing = true;
            this.DGVGenParamm.AllowContextMenuColumnChooser = true;
            this.DGVGenParamm.AllowContextMenuFiltering = true;
            this.DGVGenParamm.AllowContextMenuGrouping = true;
            this.DGVGenParamm.AllowContextMenuSorting = true;
            this.DGVGenParamm.AllowCopyPaste = false;
            this.DGVGenParamm.AllowDefaultContextMenu = true;
            this.DGVGenParamm.AllowDragDropIndication = true;
            this.DGVGenParamm.AllowHeaderItemHighlightOnCellSelection = true;
            this.DGVGenParamm.AutoUpdateOnListChanged = false;
            this.DGVGenParamm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.DGVGenParamm.BindingProgressEnabled = false;
            this.DGVGenParamm.BindingProgressSampleRate = 20000;
            this.DGVGenParamm.CellsArea.AllowCellMerge = true;
            this.DGVGenParamm.CellsArea.ConditionalFormattingEnabled = false;
            this.DGVGenParamm.ColumnsHierarchy.AllowDragDrop = false;
            this.DGVGenParamm.ColumnsHierarchy.AllowResize = true;
            this.DGVGenParamm.ColumnsHierarchy.AutoStretchColumns = false;
            this.DGVGenParamm.ColumnsHierarchy.Fixed = false;
            this.DGVGenParamm.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVGenParamm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVGenParamm.EnableColumnChooser = false;
            this.DGVGenParamm.EnableResizeToolTip = true;
            this.DGVGenParamm.EnableToolTips = false;
            this.DGVGenParamm.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.DGVGenParamm.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Cells;
            this.DGVGenParamm.GroupingEnabled = false;
            this.DGVGenParamm.HorizontalScroll = 0;
            this.DGVGenParamm.HorizontalScrollBarLargeChange = 10;
            this.DGVGenParamm.HorizontalScrollBarSmallChange = 1;
            this.DGVGenParamm.ImageList = null;
            this.DGVGenParamm.Localization = dataGridLocalization1;
            this.DGVGenParamm.Location = new System.Drawing.Point(4, 4);
            this.DGVGenParamm.MultipleSelectionEnabled = true;
            this.DGVGenParamm.Name = "DGVGenParamm";
            this.DGVGenParamm.PivotColumnsTotalsEnabled = false;
            this.DGVGenParamm.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVGenParamm.PivotRowsTotalsEnabled = false;
            this.DGVGenParamm.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVGenParamm.RowsHierarchy.AllowDragDrop = false;
            this.DGVGenParamm.RowsHierarchy.AllowResize = true;
            this.DGVGenParamm.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.DGVGenParamm.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.DGVGenParamm.RowsHierarchy.Fixed = false;
            this.DGVGenParamm.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVGenParamm.ScrollBarsEnabled = false;
            this.DGVGenParamm.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVGenParamm.SelectionBorderEnabled = true;
            this.DGVGenParamm.SelectionBorderWidth = 2;
            this.DGVGenParamm.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.FULL_ROW_SELECT;
            this.DGVGenParamm.Size = new System.Drawing.Size(1351, 532);
            this.DGVGenParamm.TabIndex = 1;
            this.DGVGenParamm.Text = "vDataGridView1";
            this.DGVGenParamm.ToolTipDuration = 5000;
            this.DGVGenParamm.ToolTipShowDelay = 1500;
            this.DGVGenParamm.VerticalScroll = 0;
            this.DGVGenParamm.VerticalScrollBarLargeChange = 10;
            this.DGVGenParamm.VerticalScrollBarSmallChange = 1;
            this.DGVGenParamm.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.DGVGenParamm.VirtualModeCellDefault = false;
            this.DGVGenParamm.CellMouseDown += new VIBlend.WinForms.DataGridView.vDataGridView.CellMouseEventHandler(this.DGVGenParamm_CellMouseDown);
            this.DGVGenParamm.CellMouseMove += new VIBlend.WinForms.DataGridView.vDataGridView.CellMouseEventHandler(this.DGVGenParamm_CellMouseMove);
            this.DGVGenParamm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DGVGenParamm_MouseClick);
            this.DGVGenParamm.Resize += new System.EventHandler(this.DGVGenParamm_Resize);
            // 
            // vTabPage9
            // 
            this.vTabPage9.Controls.Add(this.DGVSHParamm);
            this.vTabPage9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabPage9.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.vTabPage9.Location = new System.Drawing.Point(0, 45);
            this.vTabPage9.Name = "vTabPage9";
            this.vTabPage9.Padding = new System.Windows.Forms.Padding(0);
            this.vTabPage9.SelectedTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage9.Size = new System.Drawing.Size(1359, 540);
            this.vTabPage9.TabIndex = 4;
            this.vTabPage9.Text = "Зоны";
            this.vTabPage9.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage9.TooltipText = "TabPage";
            this.vTabPage9.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.vTabPage9.Visible = false;
            // 
            // DGVSHParamm
            // 
            this.DGVSHParamm.AllowAnimations = true;
            this.DGVSHParamm.AllowCellMerge = false;
            this.DGVSHParamm.AllowClipDrawing = true;
            this.DGVSHParamm.AllowContextMenuColumnChooser = true;
            this.DGVSHParamm.AllowContextMenuFiltering = true;
            this.DGVSHParamm.AllowContextMenuGrouping = true;
            this.DGVSHParamm.AllowContextMenuSorting = true;
            this.DGVSHParamm.AllowCopyPaste = false;
            this.DGVSHParamm.AllowDefaultContextMenu = true;
            this.DGVSHParamm.AllowDragDropIndication = false;
            this.DGVSHParamm.AllowHeaderItemHighlightOnCellSelection = true;
            this.DGVSHParamm.AutoUpdateOnListChanged = false;
            this.DGVSHParamm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.DGVSHParamm.BindingProgressEnabled = false;
            this.DGVSHParamm.BindingProgressSampleRate = 20000;
            this.DGVSHParamm.CellsArea.AllowCellMerge = true;
            this.DGVSHParamm.CellsArea.ConditionalFormattingEnabled = false;
            this.DGVSHParamm.ColumnsHierarchy.AllowDragDrop = false;
            this.DGVSHParamm.ColumnsHierarchy.AllowResize = true;
            this.DGVSHParamm.ColumnsHierarchy.AutoStretchColumns = false;
            this.DGVSHParamm.ColumnsHierarchy.Fixed = false;
            this.DGVSHParamm.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVSHParamm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVSHParamm.EnableColumnChooser = false;
            this.DGVSHParamm.EnableResizeToolTip = true;
            this.DGVSHParamm.EnableToolTips = false;
            this.DGVSHParamm.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVSHParamm.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Cells;
            this.DGVSHParamm.GroupingEnabled = false;
            this.DGVSHParamm.HorizontalScroll = 0;
            this.DGVSHParamm.HorizontalScrollBarLargeChange = 10;
            this.DGVSHParamm.HorizontalScrollBarSmallChange = 1;
            this.DGVSHParamm.ImageList = this.imgListIconHS;
            this.DGVSHParamm.Localization = dataGridLocalization2;
            this.DGVSHParamm.Location = new System.Drawing.Point(4, 4);
            this.DGVSHParamm.MultipleSelectionEnabled = false;
            this.DGVSHParamm.Name = "DGVSHParamm";
            this.DGVSHParamm.PivotColumnsTotalsEnabled = false;
            this.DGVSHParamm.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVSHParamm.PivotRowsTotalsEnabled = false;
            this.DGVSHParamm.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVSHParamm.RowsHierarchy.AllowDragDrop = false;
            this.DGVSHParamm.RowsHierarchy.AllowResize = true;
            this.DGVSHParamm.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.DGVSHParamm.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.DGVSHParamm.RowsHierarchy.Fixed = false;
            this.DGVSHParamm.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVSHParamm.ScrollBarsEnabled = false;
            this.DGVSHParamm.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVSHParamm.SelectionBorderEnabled = true;
            this.DGVSHParamm.SelectionBorderWidth = 2;
            this.DGVSHParamm.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.FULL_ROW_SELECT;
            this.DGVSHParamm.Size = new System.Drawing.Size(1351, 532);
            this.DGVSHParamm.TabIndex = 0;
            this.DGVSHParamm.Text = "vDataGridView1";
            this.DGVSHParamm.ToolTipDuration = 5000;
            this.DGVSHParamm.ToolTipShowDelay = 1500;
            this.DGVSHParamm.VerticalScroll = 0;
            this.DGVSHParamm.VerticalScrollBarLargeChange = 10;
            this.DGVSHParamm.VerticalScrollBarSmallChange = 1;
            this.DGVSHParamm.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.DGVSHParamm.VirtualModeCellDefault = false;
            this.DGVSHParamm.CellMouseDown += new VIBlend.WinForms.DataGridView.vDataGridView.CellMouseEventHandler(this.DGVSHParamm_MouseDown);
            this.DGVSHParamm.CellMouseMove += new VIBlend.WinForms.DataGridView.vDataGridView.CellMouseEventHandler(this.DGVSHParamm_CellMouseMove);
            this.DGVSHParamm.CellValueChanged += new VIBlend.WinForms.DataGridView.vDataGridView.CellEventHandler(this.DGVSHParamm_CellValueChanged);
            this.DGVSHParamm.CellSelectionChanged += new VIBlend.WinForms.DataGridView.vDataGridView.CellEventHandler(this.DGVSHParamm_CellSelectionChanged);
            this.DGVSHParamm.Click += new System.EventHandler(this.DGVSHParamm_Click);
            this.DGVSHParamm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DGVSHParamm_MouseClick);
            this.DGVSHParamm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DGVSHParamm_MouseUp);
            this.DGVSHParamm.Resize += new System.EventHandler(this.DGVSHParamm_Resize);
            // 
            // vTabPage10
            // 
            this.vTabPage10.Controls.Add(this.vLabelInfoKey);
            this.vTabPage10.Controls.Add(this.splitContainer1);
            this.vTabPage10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabPage10.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.vTabPage10.Location = new System.Drawing.Point(0, 45);
            this.vTabPage10.Name = "vTabPage10";
            this.vTabPage10.Padding = new System.Windows.Forms.Padding(0);
            this.vTabPage10.SelectedTextFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage10.Size = new System.Drawing.Size(1359, 540);
            this.vTabPage10.TabIndex = 5;
            this.vTabPage10.Text = "Ключи";
            this.vTabPage10.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage10.TooltipText = "TabPage";
            this.vTabPage10.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.vTabPage10.Visible = false;
            // 
            // vLabelInfoKey
            // 
            this.vLabelInfoKey.BackColor = System.Drawing.Color.Transparent;
            this.vLabelInfoKey.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.ImageAndText;
            this.vLabelInfoKey.Dock = System.Windows.Forms.DockStyle.Top;
            this.vLabelInfoKey.Ellipsis = false;
            this.vLabelInfoKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vLabelInfoKey.ForeColor = System.Drawing.Color.Red;
            this.vLabelInfoKey.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabelInfoKey.Location = new System.Drawing.Point(4, 500);
            this.vLabelInfoKey.Multiline = true;
            this.vLabelInfoKey.Name = "vLabelInfoKey";
            this.vLabelInfoKey.Size = new System.Drawing.Size(1351, 38);
            this.vLabelInfoKey.TabIndex = 2;
            this.vLabelInfoKey.Text = "Label";
            this.vLabelInfoKey.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.vLabelInfoKey.UseMnemonics = true;
            this.vLabelInfoKey.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Silver;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(4, 4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.sCKey);
            this.splitContainer1.Size = new System.Drawing.Size(1351, 496);
            this.splitContainer1.SplitterDistance = 267;
            this.splitContainer1.TabIndex = 3;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.DGVPartition);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.label1);
            this.splitContainer2.Size = new System.Drawing.Size(1351, 267);
            this.splitContainer2.SplitterDistance = 840;
            this.splitContainer2.SplitterWidth = 1;
            this.splitContainer2.TabIndex = 1;
            // 
            // DGVPartition
            // 
            this.DGVPartition.AllowAnimations = true;
            this.DGVPartition.AllowCellMerge = true;
            this.DGVPartition.AllowClipDrawing = true;
            this.DGVPartition.AllowContextMenuColumnChooser = true;
            this.DGVPartition.AllowContextMenuFiltering = true;
            this.DGVPartition.AllowContextMenuGrouping = true;
            this.DGVPartition.AllowContextMenuSorting = true;
            this.DGVPartition.AllowCopyPaste = false;
            this.DGVPartition.AllowDefaultContextMenu = true;
            this.DGVPartition.AllowDragDropIndication = true;
            this.DGVPartition.AllowHeaderItemHighlightOnCellSelection = true;
            this.DGVPartition.AutoUpdateOnListChanged = false;
            this.DGVPartition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.DGVPartition.BindingProgressEnabled = false;
            this.DGVPartition.BindingProgressSampleRate = 20000;
            this.DGVPartition.CellsArea.AllowCellMerge = true;
            this.DGVPartition.CellsArea.ConditionalFormattingEnabled = false;
            this.DGVPartition.ColumnsHierarchy.AllowDragDrop = false;
            this.DGVPartition.ColumnsHierarchy.AllowResize = true;
            this.DGVPartition.ColumnsHierarchy.AutoStretchColumns = false;
            this.DGVPartition.ColumnsHierarchy.Fixed = false;
            this.DGVPartition.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVPartition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVPartition.EnableColumnChooser = false;
            this.DGVPartition.EnableResizeToolTip = true;
            this.DGVPartition.EnableToolTips = false;
            this.DGVPartition.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVPartition.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Cells;
            this.DGVPartition.GroupingEnabled = false;
            this.DGVPartition.HorizontalScroll = 0;
            this.DGVPartition.HorizontalScrollBarLargeChange = 10;
            this.DGVPartition.HorizontalScrollBarSmallChange = 1;
            this.DGVPartition.ImageList = null;
            this.DGVPartition.Localization = dataGridLocalization11;
            this.DGVPartition.Location = new System.Drawing.Point(0, 0);
            this.DGVPartition.MultipleSelectionEnabled = false;
            this.DGVPartition.Name = "DGVPartition";
            this.DGVPartition.PivotColumnsTotalsEnabled = false;
            this.DGVPartition.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVPartition.PivotRowsTotalsEnabled = false;
            this.DGVPartition.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVPartition.RowsHierarchy.AllowDragDrop = false;
            this.DGVPartition.RowsHierarchy.AllowResize = true;
            this.DGVPartition.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.DGVPartition.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.DGVPartition.RowsHierarchy.Fixed = false;
            this.DGVPartition.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVPartition.ScrollBarsEnabled = false;
            this.DGVPartition.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVPartition.SelectionBorderEnabled = true;
            this.DGVPartition.SelectionBorderWidth = 2;
            this.DGVPartition.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.FULL_ROW_SELECT;
            this.DGVPartition.Size = new System.Drawing.Size(840, 267);
            this.DGVPartition.TabIndex = 0;
            this.DGVPartition.Text = "vDataGridView1";
            this.DGVPartition.ToolTipDuration = 5000;
            this.DGVPartition.ToolTipShowDelay = 1500;
            this.DGVPartition.VerticalScroll = 0;
            this.DGVPartition.VerticalScrollBarLargeChange = 10;
            this.DGVPartition.VerticalScrollBarSmallChange = 1;
            this.DGVPartition.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.DGVPartition.VirtualModeCellDefault = false;
            this.DGVPartition.HierarchyItemSelectionChanged += new VIBlend.WinForms.DataGridView.vDataGridView.HierarchyItemEventHandler(this.DGVPartition_HierarchyItemSelectionChanged);
            this.DGVPartition.CellMouseDown += new VIBlend.WinForms.DataGridView.vDataGridView.CellMouseEventHandler(this.DGVPartition_CellMouseDown);
            this.DGVPartition.CellSelectionChanged += new VIBlend.WinForms.DataGridView.vDataGridView.CellEventHandler(this.DGVPartition_CellSelectionChanged);
            this.DGVPartition.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DGVPartition_MouseClick);
            this.DGVPartition.Resize += new System.EventHandler(this.DGVPartition_Resize);
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(510, 267);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // sCKey
            // 
            this.sCKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sCKey.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.sCKey.IsSplitterFixed = true;
            this.sCKey.Location = new System.Drawing.Point(0, 0);
            this.sCKey.Name = "sCKey";
            // 
            // sCKey.Panel1
            // 
            this.sCKey.Panel1.BackColor = System.Drawing.Color.Silver;
            this.sCKey.Panel1.Controls.Add(this.btFindKey);
            this.sCKey.Panel1.Controls.Add(this.btDelKey);
            this.sCKey.Panel1.Controls.Add(this.btAddKeyRR);
            this.sCKey.Panel1.Controls.Add(this.btAddKey);
            // 
            // sCKey.Panel2
            // 
            this.sCKey.Panel2.BackColor = System.Drawing.Color.Silver;
            this.sCKey.Panel2.Controls.Add(this.DGVKey);
            this.sCKey.Size = new System.Drawing.Size(1351, 225);
            this.sCKey.SplitterDistance = 150;
            this.sCKey.TabIndex = 1;
            // 
            // btFindKey
            // 
            this.btFindKey.AllowAnimations = true;
            this.btFindKey.BackColor = System.Drawing.Color.Transparent;
            this.btFindKey.Dock = System.Windows.Forms.DockStyle.Top;
            this.btFindKey.Location = new System.Drawing.Point(0, 165);
            this.btFindKey.Name = "btFindKey";
            this.btFindKey.RoundedCornersMask = ((byte)(15));
            this.btFindKey.Size = new System.Drawing.Size(150, 55);
            this.btFindKey.TabIndex = 0;
            this.btFindKey.Text = "Поиск";
            this.btFindKey.UseVisualStyleBackColor = false;
            this.btFindKey.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.btFindKey.Click += new System.EventHandler(this.btFindKey_Click);
            // 
            // btDelKey
            // 
            this.btDelKey.AllowAnimations = true;
            this.btDelKey.BackColor = System.Drawing.Color.Transparent;
            this.btDelKey.Dock = System.Windows.Forms.DockStyle.Top;
            this.btDelKey.Location = new System.Drawing.Point(0, 110);
            this.btDelKey.Name = "btDelKey";
            this.btDelKey.RoundedCornersMask = ((byte)(15));
            this.btDelKey.Size = new System.Drawing.Size(150, 55);
            this.btDelKey.TabIndex = 0;
            this.btDelKey.Text = "Удалить";
            this.btDelKey.UseVisualStyleBackColor = false;
            this.btDelKey.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.btDelKey.Click += new System.EventHandler(this.btDelKey_Click);
            // 
            // btAddKeyRR
            // 
            this.btAddKeyRR.AllowAnimations = true;
            this.btAddKeyRR.BackColor = System.Drawing.Color.Transparent;
            this.btAddKeyRR.Dock = System.Windows.Forms.DockStyle.Top;
            this.btAddKeyRR.Enabled = false;
            this.btAddKeyRR.Location = new System.Drawing.Point(0, 55);
            this.btAddKeyRR.Name = "btAddKeyRR";
            this.btAddKeyRR.RoundedCornersMask = ((byte)(15));
            this.btAddKeyRR.Size = new System.Drawing.Size(150, 55);
            this.btAddKeyRR.TabIndex = 1;
            this.btAddKeyRR.Text = "Добавить брелок";
            this.btAddKeyRR.UseVisualStyleBackColor = false;
            this.btAddKeyRR.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.btAddKeyRR.Click += new System.EventHandler(this.btAddKeyRR_Click);
            // 
            // btAddKey
            // 
            this.btAddKey.AllowAnimations = true;
            this.btAddKey.BackColor = System.Drawing.Color.Transparent;
            this.btAddKey.Dock = System.Windows.Forms.DockStyle.Top;
            this.btAddKey.Location = new System.Drawing.Point(0, 0);
            this.btAddKey.Name = "btAddKey";
            this.btAddKey.RoundedCornersMask = ((byte)(15));
            this.btAddKey.Size = new System.Drawing.Size(150, 55);
            this.btAddKey.TabIndex = 0;
            this.btAddKey.Text = "Добавить ключ ТМ";
            this.btAddKey.UseVisualStyleBackColor = false;
            this.btAddKey.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.btAddKey.Click += new System.EventHandler(this.btAddKey_Click);
            // 
            // DGVKey
            // 
            this.DGVKey.AllowAnimations = true;
            this.DGVKey.AllowCellMerge = true;
            this.DGVKey.AllowClipDrawing = true;
            this.DGVKey.AllowContextMenuColumnChooser = true;
            this.DGVKey.AllowContextMenuFiltering = true;
            this.DGVKey.AllowContextMenuGrouping = true;
            this.DGVKey.AllowContextMenuSorting = true;
            this.DGVKey.AllowCopyPaste = false;
            this.DGVKey.AllowDefaultContextMenu = true;
            this.DGVKey.AllowDragDropIndication = true;
            this.DGVKey.AllowHeaderItemHighlightOnCellSelection = true;
            this.DGVKey.AutoUpdateOnListChanged = false;
            this.DGVKey.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.DGVKey.BindingProgressEnabled = false;
            this.DGVKey.BindingProgressSampleRate = 20000;
            this.DGVKey.CellsArea.AllowCellMerge = true;
            this.DGVKey.CellsArea.ConditionalFormattingEnabled = false;
            this.DGVKey.ColumnsHierarchy.AllowDragDrop = false;
            this.DGVKey.ColumnsHierarchy.AllowResize = true;
            this.DGVKey.ColumnsHierarchy.AutoStretchColumns = false;
            this.DGVKey.ColumnsHierarchy.Fixed = false;
            this.DGVKey.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVKey.EnableColumnChooser = false;
            this.DGVKey.EnableResizeToolTip = true;
            this.DGVKey.EnableToolTips = false;
            this.DGVKey.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVKey.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Cells;
            this.DGVKey.GroupingEnabled = false;
            this.DGVKey.HorizontalScroll = 0;
            this.DGVKey.HorizontalScrollBarLargeChange = 10;
            this.DGVKey.HorizontalScrollBarSmallChange = 1;
            this.DGVKey.ImageList = null;
            this.DGVKey.Localization = dataGridLocalization17;
            this.DGVKey.Location = new System.Drawing.Point(0, 0);
            this.DGVKey.MultipleSelectionEnabled = false;
            this.DGVKey.Name = "DGVKey";
            this.DGVKey.PivotColumnsTotalsEnabled = false;
            this.DGVKey.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVKey.PivotRowsTotalsEnabled = false;
            this.DGVKey.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVKey.RowsHierarchy.AllowDragDrop = false;
            this.DGVKey.RowsHierarchy.AllowResize = true;
            this.DGVKey.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.DGVKey.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.DGVKey.RowsHierarchy.Fixed = false;
            this.DGVKey.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVKey.ScrollBarsEnabled = false;
            this.DGVKey.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVKey.SelectionBorderEnabled = true;
            this.DGVKey.SelectionBorderWidth = 2;
            this.DGVKey.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.FULL_ROW_SELECT;
            this.DGVKey.Size = new System.Drawing.Size(1197, 225);
            this.DGVKey.TabIndex = 1;
            this.DGVKey.Text = "vDataGridView2";
            this.DGVKey.ToolTipDuration = 5000;
            this.DGVKey.ToolTipShowDelay = 1500;
            this.DGVKey.VerticalScroll = 0;
            this.DGVKey.VerticalScrollBarLargeChange = 10;
            this.DGVKey.VerticalScrollBarSmallChange = 1;
            this.DGVKey.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.DGVKey.VirtualModeCellDefault = false;
            this.DGVKey.CellMouseMove += new VIBlend.WinForms.DataGridView.vDataGridView.CellMouseEventHandler(this.DGVKey_CellMouseMove);
            this.DGVKey.CellValueChanged += new VIBlend.WinForms.DataGridView.vDataGridView.CellEventHandler(this.DGVKey_CellValueChanged);
            this.DGVKey.CellSelectionChanged += new VIBlend.WinForms.DataGridView.vDataGridView.CellEventHandler(this.DGVKey_CellSelectionChanged);
            this.DGVKey.Click += new System.EventHandler(this.DGVKey_Click);
            this.DGVKey.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DGVKey_MouseClick);
            this.DGVKey.Resize += new System.EventHandler(this.DGVKey_Resize);
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.vGroupBox3);
            this.vTabPage1.Controls.Add(this.vGroupBox1);
            this.vTabPage1.Controls.Add(this.vGroupBox2);
            this.vTabPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabPage1.Enabled = false;
            this.vTabPage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage1.Location = new System.Drawing.Point(0, 45);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Padding = new System.Windows.Forms.Padding(0);
            this.vTabPage1.SelectedTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage1.Size = new System.Drawing.Size(1359, 540);
            this.vTabPage1.TabIndex = 8;
            this.vTabPage1.Text = "Радиоустройства";
            this.vTabPage1.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage1.TooltipText = "Радиоустройства";
            this.vTabPage1.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.vTabPage1.Visible = false;
            // 
            // vGroupBox3
            // 
            this.vGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBox3.Controls.Add(this.label2);
            this.vGroupBox3.Location = new System.Drawing.Point(644, 7);
            this.vGroupBox3.Name = "vGroupBox3";
            this.vGroupBox3.Size = new System.Drawing.Size(705, 524);
            this.vGroupBox3.TabIndex = 9;
            this.vGroupBox3.TabStop = false;
            this.vGroupBox3.Text = "Информация";
            this.vGroupBox3.UseThemeBorderColor = true;
            this.vGroupBox3.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(699, 503);
            this.label2.TabIndex = 0;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBox1.Controls.Add(this.vButton1);
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Controls.Add(this.cbZ);
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.cbP);
            this.vGroupBox1.Location = new System.Drawing.Point(12, 7);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(626, 138);
            this.vGroupBox1.TabIndex = 7;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Настройки радиорасширителя";
            this.vGroupBox1.UseThemeBorderColor = true;
            this.vGroupBox1.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            // 
            // vButton1
            // 
            this.vButton1.AllowAnimations = true;
            this.vButton1.BackColor = System.Drawing.Color.Transparent;
            this.vButton1.Location = new System.Drawing.Point(448, 79);
            this.vButton1.Name = "vButton1";
            this.vButton1.RoundedCornersMask = ((byte)(15));
            this.vButton1.Size = new System.Drawing.Size(164, 30);
            this.vButton1.TabIndex = 7;
            this.vButton1.Text = "Записать";
            this.vButton1.UseVisualStyleBackColor = false;
            this.vButton1.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.Color.Transparent;
            this.vLabel1.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.ImageAndText;
            this.vLabel1.Ellipsis = false;
            this.vLabel1.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel1.Location = new System.Drawing.Point(18, 22);
            this.vLabel1.Multiline = true;
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(425, 34);
            this.vLabel1.TabIndex = 3;
            this.vLabel1.Text = "Период передачи контрольного сигнала охранными устройствами:";
            this.vLabel1.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel1.UseMnemonics = true;
            this.vLabel1.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.SPARKLE_BLUE;
            // 
            // cbZ
            // 
            this.cbZ.BackColor = System.Drawing.Color.White;
            this.cbZ.DisplayMember = global::SettingPribors.Properties.Resources.conn;
            this.cbZ.DropDownMaximumSize = new System.Drawing.Size(1000, 1000);
            this.cbZ.DropDownMinimumSize = new System.Drawing.Size(10, 10);
            this.cbZ.DropDownResizeDirection = VIBlend.WinForms.Controls.SizingDirection.Vertical;
            this.cbZ.DropDownWidth = 164;
            this.cbZ.Location = new System.Drawing.Point(448, 50);
            this.cbZ.Name = "cbZ";
            this.cbZ.RoundedCornersMaskListItem = ((byte)(15));
            this.cbZ.Size = new System.Drawing.Size(164, 23);
            this.cbZ.TabIndex = 5;
            this.cbZ.Text = "vComboBox2";
            this.cbZ.UseThemeBackColor = false;
            this.cbZ.UseThemeDropDownArrowColor = true;
            this.cbZ.ValueMember = global::SettingPribors.Properties.Resources.conn;
            this.cbZ.VIBlendScrollBarsTheme = VIBlend.Utilities.VIBLEND_THEME.SPARKLE_BLUE;
            this.cbZ.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.SPARKLE_BLUE;
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.Color.Transparent;
            this.vLabel2.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.ImageAndText;
            this.vLabel2.Ellipsis = false;
            this.vLabel2.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel2.Location = new System.Drawing.Point(18, 54);
            this.vLabel2.Multiline = true;
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(402, 24);
            this.vLabel2.TabIndex = 4;
            this.vLabel2.Text = "Время контроля радиоканала с охранными устройствами:";
            this.vLabel2.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel2.UseMnemonics = true;
            this.vLabel2.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.SPARKLE_BLUE;
            // 
            // cbP
            // 
            this.cbP.BackColor = System.Drawing.Color.White;
            this.cbP.DisplayMember = global::SettingPribors.Properties.Resources.conn;
            this.cbP.DropDownMaximumSize = new System.Drawing.Size(1000, 1000);
            this.cbP.DropDownMinimumSize = new System.Drawing.Size(10, 10);
            this.cbP.DropDownResizeDirection = VIBlend.WinForms.Controls.SizingDirection.Vertical;
            this.cbP.DropDownWidth = 164;
            this.cbP.Location = new System.Drawing.Point(448, 22);
            this.cbP.Name = "cbP";
            this.cbP.RoundedCornersMaskListItem = ((byte)(15));
            this.cbP.Size = new System.Drawing.Size(164, 23);
            this.cbP.TabIndex = 6;
            this.cbP.Text = "vComboBox1";
            this.cbP.UseThemeBackColor = false;
            this.cbP.UseThemeDropDownArrowColor = true;
            this.cbP.ValueMember = global::SettingPribors.Properties.Resources.conn;
            this.cbP.VIBlendScrollBarsTheme = VIBlend.Utilities.VIBLEND_THEME.SPARKLE_BLUE;
            this.cbP.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.SPARKLE_BLUE;
            this.cbP.SelectedIndexChanged += new System.EventHandler(this.cbP_SelectedIndexChanged);
            // 
            // vGroupBox2
            // 
            this.vGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBox2.Controls.Add(this.DGVDeviceZone);
            this.vGroupBox2.Controls.Add(this.toolStrip1);
            this.vGroupBox2.Location = new System.Drawing.Point(9, 151);
            this.vGroupBox2.Name = "vGroupBox2";
            this.vGroupBox2.Size = new System.Drawing.Size(629, 380);
            this.vGroupBox2.TabIndex = 8;
            this.vGroupBox2.TabStop = false;
            this.vGroupBox2.Text = "Список радиоустройств";
            this.vGroupBox2.UseThemeBorderColor = true;
            this.vGroupBox2.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            // 
            // DGVDeviceZone
            // 
            this.DGVDeviceZone.AllowAnimations = true;
            this.DGVDeviceZone.AllowCellMerge = true;
            this.DGVDeviceZone.AllowClipDrawing = true;
            this.DGVDeviceZone.AllowContextMenuColumnChooser = true;
            this.DGVDeviceZone.AllowContextMenuFiltering = true;
            this.DGVDeviceZone.AllowContextMenuGrouping = true;
            this.DGVDeviceZone.AllowContextMenuSorting = true;
            this.DGVDeviceZone.AllowCopyPaste = false;
            this.DGVDeviceZone.AllowDefaultContextMenu = true;
            this.DGVDeviceZone.AllowDragDropIndication = true;
            this.DGVDeviceZone.AllowHeaderItemHighlightOnCellSelection = true;
            this.DGVDeviceZone.AutoUpdateOnListChanged = false;
            this.DGVDeviceZone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.DGVDeviceZone.BindingProgressEnabled = false;
            this.DGVDeviceZone.BindingProgressSampleRate = 20000;
            this.DGVDeviceZone.CellsArea.AllowCellMerge = true;
            this.DGVDeviceZone.CellsArea.ConditionalFormattingEnabled = false;
            this.DGVDeviceZone.ColumnsHierarchy.AllowDragDrop = false;
            this.DGVDeviceZone.ColumnsHierarchy.AllowResize = true;
            this.DGVDeviceZone.ColumnsHierarchy.AutoStretchColumns = false;
            this.DGVDeviceZone.ColumnsHierarchy.Fixed = false;
            this.DGVDeviceZone.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVDeviceZone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVDeviceZone.EnableColumnChooser = false;
            this.DGVDeviceZone.EnableResizeToolTip = true;
            this.DGVDeviceZone.EnableToolTips = true;
            this.DGVDeviceZone.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVDeviceZone.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Cells;
            this.DGVDeviceZone.GroupingEnabled = false;
            this.DGVDeviceZone.HorizontalScroll = 0;
            this.DGVDeviceZone.HorizontalScrollBarLargeChange = 10;
            this.DGVDeviceZone.HorizontalScrollBarSmallChange = 1;
            this.DGVDeviceZone.ImageList = null;
            this.DGVDeviceZone.Localization = dataGridLocalization22;
            this.DGVDeviceZone.Location = new System.Drawing.Point(3, 43);
            this.DGVDeviceZone.MultipleSelectionEnabled = false;
            this.DGVDeviceZone.Name = "DGVDeviceZone";
            this.DGVDeviceZone.PivotColumnsTotalsEnabled = false;
            this.DGVDeviceZone.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVDeviceZone.PivotRowsTotalsEnabled = false;
            this.DGVDeviceZone.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVDeviceZone.RowsHierarchy.AllowDragDrop = false;
            this.DGVDeviceZone.RowsHierarchy.AllowResize = true;
            this.DGVDeviceZone.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.DGVDeviceZone.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.DGVDeviceZone.RowsHierarchy.Fixed = false;
            this.DGVDeviceZone.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVDeviceZone.ScrollBarsEnabled = false;
            this.DGVDeviceZone.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVDeviceZone.SelectionBorderEnabled = true;
            this.DGVDeviceZone.SelectionBorderWidth = 2;
            this.DGVDeviceZone.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.FULL_ROW_SELECT;
            this.DGVDeviceZone.Size = new System.Drawing.Size(623, 334);
            this.DGVDeviceZone.TabIndex = 1;
            this.DGVDeviceZone.Text = "vDataGridView1";
            this.DGVDeviceZone.ToolTipDuration = 5000;
            this.DGVDeviceZone.ToolTipShowDelay = 1500;
            this.DGVDeviceZone.VerticalScroll = 0;
            this.DGVDeviceZone.VerticalScrollBarLargeChange = 10;
            this.DGVDeviceZone.VerticalScrollBarSmallChange = 1;
            this.DGVDeviceZone.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.DGVDeviceZone.VirtualModeCellDefault = false;
            this.DGVDeviceZone.CellSelectionChanged += new VIBlend.WinForms.DataGridView.vDataGridView.CellEventHandler(this.DGVDeviceZone_CellSelectionChanged);
            this.DGVDeviceZone.Resize += new System.EventHandler(this.DGVDeviceZone_Resize);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton9,
            this.toolStripButton8});
            this.toolStrip1.Location = new System.Drawing.Point(3, 18);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(623, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton9.Image = global::SettingPribors.Properties.Resources.AddDevice;
            this.toolStripButton9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton9.Text = "Добавить радиоустройство";
            this.toolStripButton9.Click += new System.EventHandler(this.toolStripButton9_Click);
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton8.Image = global::SettingPribors.Properties.Resources.DelDevice;
            this.toolStripButton8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton8.Text = "toolStripButton8";
            this.toolStripButton8.ToolTipText = "Удалить радиоустройство";
            this.toolStripButton8.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // vTabPage11
            // 
            this.vTabPage11.Controls.Add(this.panel1);
            this.vTabPage11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabPage11.Enabled = false;
            this.vTabPage11.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.vTabPage11.Location = new System.Drawing.Point(0, 45);
            this.vTabPage11.Name = "vTabPage11";
            this.vTabPage11.Padding = new System.Windows.Forms.Padding(0);
            this.vTabPage11.SelectedTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage11.Size = new System.Drawing.Size(1359, 540);
            this.vTabPage11.TabIndex = 6;
            this.vTabPage11.Text = "Коммуникаторы";
            this.vTabPage11.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage11.TooltipText = "TabPage";
            this.vTabPage11.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.vTabPage11.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelReservKomm);
            this.panel1.Controls.Add(this.panelGennKomm);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1351, 532);
            this.panel1.TabIndex = 7;
            // 
            // panelReservKomm
            // 
            this.panelReservKomm.AllowAnimations = true;
            this.panelReservKomm.BorderRadius = 0;
            // 
            // panelReservKomm.Content
            // 
            this.panelReservKomm.Content.AutoScroll = true;
            this.panelReservKomm.Content.BackColor = System.Drawing.Color.Silver;
            this.panelReservKomm.Content.Controls.Add(this.DGVKomm2);
            this.panelReservKomm.Content.Controls.Add(this.vLabel7);
            this.panelReservKomm.Content.Location = new System.Drawing.Point(1, 1);
            this.panelReservKomm.Content.Name = "Content";
            this.panelReservKomm.Content.Size = new System.Drawing.Size(688, 361);
            this.panelReservKomm.Content.TabIndex = 3;
            this.panelReservKomm.CustomScrollersIntersectionColor = System.Drawing.Color.Empty;
            this.panelReservKomm.Location = new System.Drawing.Point(601, 3);
            this.panelReservKomm.Name = "panelReservKomm";
            this.panelReservKomm.Opacity = 1F;
            this.panelReservKomm.PanelBorderColor = System.Drawing.Color.Transparent;
            this.panelReservKomm.Size = new System.Drawing.Size(690, 363);
            this.panelReservKomm.TabIndex = 4;
            this.panelReservKomm.Text = "vPanel1";
            this.panelReservKomm.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // DGVKomm2
            // 
            this.DGVKomm2.AllowAnimations = true;
            this.DGVKomm2.AllowCellMerge = true;
            this.DGVKomm2.AllowClipDrawing = true;
            this.DGVKomm2.AllowContextMenuColumnChooser = true;
            this.DGVKomm2.AllowContextMenuFiltering = true;
            this.DGVKomm2.AllowContextMenuGrouping = true;
            this.DGVKomm2.AllowContextMenuSorting = true;
            this.DGVKomm2.AllowCopyPaste = false;
            this.DGVKomm2.AllowDefaultContextMenu = true;
            this.DGVKomm2.AllowDragDropIndication = true;
            this.DGVKomm2.AllowHeaderItemHighlightOnCellSelection = true;
            this.DGVKomm2.AutoUpdateOnListChanged = false;
            this.DGVKomm2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.DGVKomm2.BindingProgressEnabled = false;
            this.DGVKomm2.BindingProgressSampleRate = 20000;
            this.DGVKomm2.CellsArea.AllowCellMerge = true;
            this.DGVKomm2.CellsArea.ConditionalFormattingEnabled = false;
            this.DGVKomm2.ColumnsHierarchy.AllowDragDrop = false;
            this.DGVKomm2.ColumnsHierarchy.AllowResize = true;
            this.DGVKomm2.ColumnsHierarchy.AutoStretchColumns = false;
            this.DGVKomm2.ColumnsHierarchy.Fixed = false;
            this.DGVKomm2.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVKomm2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVKomm2.EnableColumnChooser = false;
            this.DGVKomm2.EnableResizeToolTip = true;
            this.DGVKomm2.EnableToolTips = false;
            this.DGVKomm2.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVKomm2.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Cells;
            this.DGVKomm2.GroupingEnabled = false;
            this.DGVKomm2.HorizontalScroll = 0;
            this.DGVKomm2.HorizontalScrollBarLargeChange = 10;
            this.DGVKomm2.HorizontalScrollBarSmallChange = 1;
            this.DGVKomm2.ImageList = null;
            this.DGVKomm2.Localization = dataGridLocalization23;
            this.DGVKomm2.Location = new System.Drawing.Point(0, 14);
            this.DGVKomm2.MultipleSelectionEnabled = false;
            this.DGVKomm2.Name = "DGVKomm2";
            this.DGVKomm2.PivotColumnsTotalsEnabled = false;
            this.DGVKomm2.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVKomm2.PivotRowsTotalsEnabled = false;
            this.DGVKomm2.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVKomm2.RowsHierarchy.AllowDragDrop = false;
            this.DGVKomm2.RowsHierarchy.AllowResize = true;
            this.DGVKomm2.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.DGVKomm2.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.DGVKomm2.RowsHierarchy.Fixed = false;
            this.DGVKomm2.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVKomm2.ScrollBarsEnabled = false;
            this.DGVKomm2.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVKomm2.SelectionBorderEnabled = true;
            this.DGVKomm2.SelectionBorderWidth = 2;
            this.DGVKomm2.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.FULL_ROW_SELECT;
            this.DGVKomm2.Size = new System.Drawing.Size(688, 347);
            this.DGVKomm2.TabIndex = 1;
            this.DGVKomm2.Text = "vDataGridView1";
            this.DGVKomm2.ToolTipDuration = 5000;
            this.DGVKomm2.ToolTipShowDelay = 1500;
            this.DGVKomm2.VerticalScroll = 0;
            this.DGVKomm2.VerticalScrollBarLargeChange = 10;
            this.DGVKomm2.VerticalScrollBarSmallChange = 1;
            this.DGVKomm2.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.DGVKomm2.VirtualModeCellDefault = false;
            this.DGVKomm2.CellMouseMove += new VIBlend.WinForms.DataGridView.vDataGridView.CellMouseEventHandler(this.DGVKomm2_CellMouseMove);
            this.DGVKomm2.CellSelectionChanged += new VIBlend.WinForms.DataGridView.vDataGridView.CellEventHandler(this.DGVKomm2_CellSelectionChanged);
            this.DGVKomm2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DGVKomm2_MouseClick);
            // 
            // vLabel7
            // 
            this.vLabel7.BackColor = System.Drawing.Color.Transparent;
            this.vLabel7.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.ImageAndText;
            this.vLabel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.vLabel7.Ellipsis = false;
            this.vLabel7.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel7.Location = new System.Drawing.Point(0, 0);
            this.vLabel7.Multiline = true;
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new System.Drawing.Size(688, 14);
            this.vLabel7.TabIndex = 3;
            this.vLabel7.Text = "Резервный коммуникатор";
            this.vLabel7.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel7.UseMnemonics = true;
            this.vLabel7.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // panelGennKomm
            // 
            this.panelGennKomm.AllowAnimations = true;
            this.panelGennKomm.BorderRadius = 0;
            // 
            // panelGennKomm.Content
            // 
            this.panelGennKomm.Content.AutoScroll = true;
            this.panelGennKomm.Content.BackColor = System.Drawing.Color.Silver;
            this.panelGennKomm.Content.Controls.Add(this.DGVKomm1);
            this.panelGennKomm.Content.Controls.Add(this.vLabel4);
            this.panelGennKomm.Content.Location = new System.Drawing.Point(1, 1);
            this.panelGennKomm.Content.Name = "Content";
            this.panelGennKomm.Content.Size = new System.Drawing.Size(593, 392);
            this.panelGennKomm.Content.TabIndex = 3;
            this.panelGennKomm.CustomScrollersIntersectionColor = System.Drawing.Color.Empty;
            this.panelGennKomm.Location = new System.Drawing.Point(0, 0);
            this.panelGennKomm.Name = "panelGennKomm";
            this.panelGennKomm.Opacity = 1F;
            this.panelGennKomm.PanelBorderColor = System.Drawing.Color.Transparent;
            this.panelGennKomm.Size = new System.Drawing.Size(595, 394);
            this.panelGennKomm.TabIndex = 3;
            this.panelGennKomm.Text = "vPanel1";
            this.panelGennKomm.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // DGVKomm1
            // 
            this.DGVKomm1.AllowAnimations = true;
            this.DGVKomm1.AllowCellMerge = true;
            this.DGVKomm1.AllowClipDrawing = true;
            this.DGVKomm1.AllowContextMenuColumnChooser = true;
            this.DGVKomm1.AllowContextMenuFiltering = true;
            this.DGVKomm1.AllowContextMenuGrouping = true;
            this.DGVKomm1.AllowContextMenuSorting = true;
            this.DGVKomm1.AllowCopyPaste = false;
            this.DGVKomm1.AllowDefaultContextMenu = true;
            this.DGVKomm1.AllowDragDropIndication = true;
            this.DGVKomm1.AllowHeaderItemHighlightOnCellSelection = true;
            this.DGVKomm1.AutoUpdateOnListChanged = false;
            this.DGVKomm1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.DGVKomm1.BindingProgressEnabled = false;
            this.DGVKomm1.BindingProgressSampleRate = 20000;
            this.DGVKomm1.CellsArea.AllowCellMerge = true;
            this.DGVKomm1.CellsArea.ConditionalFormattingEnabled = false;
            this.DGVKomm1.ColumnsHierarchy.AllowDragDrop = false;
            this.DGVKomm1.ColumnsHierarchy.AllowResize = true;
            this.DGVKomm1.ColumnsHierarchy.AutoStretchColumns = false;
            this.DGVKomm1.ColumnsHierarchy.Fixed = false;
            this.DGVKomm1.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVKomm1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVKomm1.EnableColumnChooser = false;
            this.DGVKomm1.EnableResizeToolTip = true;
            this.DGVKomm1.EnableToolTips = false;
            this.DGVKomm1.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVKomm1.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Cells;
            this.DGVKomm1.GroupingEnabled = false;
            this.DGVKomm1.HorizontalScroll = 0;
            this.DGVKomm1.HorizontalScrollBarLargeChange = 10;
            this.DGVKomm1.HorizontalScrollBarSmallChange = 1;
            this.DGVKomm1.ImageList = null;
            this.DGVKomm1.Localization = dataGridLocalization32;
            this.DGVKomm1.Location = new System.Drawing.Point(0, 14);
            this.DGVKomm1.MultipleSelectionEnabled = false;
            this.DGVKomm1.Name = "DGVKomm1";
            this.DGVKomm1.PivotColumnsTotalsEnabled = false;
            this.DGVKomm1.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVKomm1.PivotRowsTotalsEnabled = false;
            this.DGVKomm1.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVKomm1.RowsHierarchy.AllowDragDrop = false;
            this.DGVKomm1.RowsHierarchy.AllowResize = true;
            this.DGVKomm1.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.DGVKomm1.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.DGVKomm1.RowsHierarchy.Fixed = false;
            this.DGVKomm1.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVKomm1.ScrollBarsEnabled = false;
            this.DGVKomm1.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVKomm1.SelectionBorderEnabled = true;
            this.DGVKomm1.SelectionBorderWidth = 2;
            this.DGVKomm1.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.FULL_ROW_SELECT;
            this.DGVKomm1.Size = new System.Drawing.Size(593, 378);
            this.DGVKomm1.TabIndex = 0;
            this.DGVKomm1.Text = "vDataGridView1";
            this.DGVKomm1.ToolTipDuration = 5000;
            this.DGVKomm1.ToolTipShowDelay = 1500;
            this.DGVKomm1.VerticalScroll = 0;
            this.DGVKomm1.VerticalScrollBarLargeChange = 10;
            this.DGVKomm1.VerticalScrollBarSmallChange = 1;
            this.DGVKomm1.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.DGVKomm1.VirtualModeCellDefault = false;
            this.DGVKomm1.CellMouseMove += new VIBlend.WinForms.DataGridView.vDataGridView.CellMouseEventHandler(this.DGVKomm_CellMouseMove);
            this.DGVKomm1.CellSelectionChanged += new VIBlend.WinForms.DataGridView.vDataGridView.CellEventHandler(this.DGVKomm_CellSelectionChanged);
            this.DGVKomm1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DGVKomm1_MouseClick);
            this.DGVKomm1.Resize += new System.EventHandler(this.DGVKomm_Resize);
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = System.Drawing.Color.Transparent;
            this.vLabel4.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.ImageAndText;
            this.vLabel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.vLabel4.Ellipsis = false;
            this.vLabel4.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel4.Location = new System.Drawing.Point(0, 0);
            this.vLabel4.Multiline = true;
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(593, 14);
            this.vLabel4.TabIndex = 2;
            this.vLabel4.Text = "Основной коммуникатор";
            this.vLabel4.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel4.UseMnemonics = true;
            this.vLabel4.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // vTPMap
            // 
            this.vTPMap.Controls.Add(this.panelMap);
            this.vTPMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTPMap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTPMap.Location = new System.Drawing.Point(0, 45);
            this.vTPMap.Name = "vTPMap";
            this.vTPMap.Padding = new System.Windows.Forms.Padding(0);
            this.vTPMap.SelectedTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTPMap.Size = new System.Drawing.Size(1359, 540);
            this.vTPMap.TabIndex = 9;
            this.vTPMap.Text = "Карты";
            this.vTPMap.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTPMap.TooltipText = "Карты";
            this.vTPMap.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.vTPMap.Visible = false;
            // 
            // panelMap
            // 
            this.panelMap.Controls.Add(this.panel2);
            this.panelMap.Controls.Add(this.graphEditor2);
            this.panelMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMap.Location = new System.Drawing.Point(4, 4);
            this.panelMap.Name = "panelMap";
            this.panelMap.Size = new System.Drawing.Size(1351, 532);
            this.panelMap.TabIndex = 12;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.LVListMaps);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.btDeleteMap);
            this.panel2.Controls.Add(this.btCreateMap);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(873, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(288, 532);
            this.panel2.TabIndex = 14;
            // 
            // LVListMaps
            // 
            this.LVListMaps.Dock = System.Windows.Forms.DockStyle.Top;
            this.LVListMaps.HideSelection = false;
            this.LVListMaps.Location = new System.Drawing.Point(0, 76);
            this.LVListMaps.MultiSelect = false;
            this.LVListMaps.Name = "LVListMaps";
            this.LVListMaps.Size = new System.Drawing.Size(288, 461);
            this.LVListMaps.TabIndex = 12;
            this.LVListMaps.UseCompatibleStateImageBehavior = false;
            this.LVListMaps.View = System.Windows.Forms.View.List;
            this.LVListMaps.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.LVListMaps_ItemSelectionChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(0, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "Список карт";
            // 
            // btDeleteMap
            // 
            this.btDeleteMap.AllowAnimations = true;
            this.btDeleteMap.BackColor = System.Drawing.Color.Transparent;
            this.btDeleteMap.Dock = System.Windows.Forms.DockStyle.Top;
            this.btDeleteMap.Location = new System.Drawing.Point(0, 30);
            this.btDeleteMap.Name = "btDeleteMap";
            this.btDeleteMap.RoundedCornersMask = ((byte)(15));
            this.btDeleteMap.Size = new System.Drawing.Size(288, 30);
            this.btDeleteMap.TabIndex = 16;
            this.btDeleteMap.Text = "Удалить карту";
            this.btDeleteMap.UseVisualStyleBackColor = false;
            this.btDeleteMap.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            this.btDeleteMap.Click += new System.EventHandler(this.btDeleteMap_Click);
            // 
            // btCreateMap
            // 
            this.btCreateMap.AllowAnimations = true;
            this.btCreateMap.BackColor = System.Drawing.Color.Transparent;
            this.btCreateMap.Dock = System.Windows.Forms.DockStyle.Top;
            this.btCreateMap.Location = new System.Drawing.Point(0, 0);
            this.btCreateMap.Name = "btCreateMap";
            this.btCreateMap.RoundedCornersMask = ((byte)(15));
            this.btCreateMap.Size = new System.Drawing.Size(288, 30);
            this.btCreateMap.TabIndex = 15;
            this.btCreateMap.Text = "Создать карту";
            this.btCreateMap.UseVisualStyleBackColor = false;
            this.btCreateMap.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            this.btCreateMap.Click += new System.EventHandler(this.btCreateMap_Click);
            // 
            // graphEditor2
            // 
            this.graphEditor2._TableRelayFields = null;
            this.graphEditor2.CurrentRowInTableRelayFields = -1;
            this.graphEditor2.Dock = System.Windows.Forms.DockStyle.Left;
            this.graphEditor2.DocumentName = global::SettingPribors.Properties.Resources.conn;
            this.graphEditor2.EditMode = false;
            this.graphEditor2.EditStatusOfPanel = true;
            this.graphEditor2.EnableEditHolst = true;
            this.graphEditor2.Holst = new System.Drawing.Size(600, 450);
            this.graphEditor2.Location = new System.Drawing.Point(0, 0);
            this.graphEditor2.Margin = new System.Windows.Forms.Padding(4);
            this.graphEditor2.MouseIconOnly = true;
            this.graphEditor2.Name = "graphEditor2";
            this.graphEditor2.Picture = null;
            this.graphEditor2.PrintDocumentName = false;
            this.graphEditor2.Schema = ((Ixtario.Controls.GraphSchema)(resources.GetObject("graphEditor2.Schema")));
            this.graphEditor2.Size = new System.Drawing.Size(873, 532);
            this.graphEditor2.TabIndex = 15;
            this.graphEditor2.TableRelayFields = null;
            // 
            // vTabPage12
            // 
            this.vTabPage12.Controls.Add(this.tableLayoutPanel2);
            this.vTabPage12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabPage12.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.vTabPage12.Location = new System.Drawing.Point(0, 45);
            this.vTabPage12.Name = "vTabPage12";
            this.vTabPage12.Padding = new System.Windows.Forms.Padding(0);
            this.vTabPage12.SelectedTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage12.Size = new System.Drawing.Size(1359, 540);
            this.vTabPage12.TabIndex = 7;
            this.vTabPage12.Text = "Состояния";
            this.vTabPage12.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.vTabPage12.TooltipText = "TabPage";
            this.vTabPage12.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.vTabPage12.Visible = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Silver;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(4, 4);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.75472F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 49.24528F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(1351, 532);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.Silver;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.PStateGen, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.PStateKomm, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(1351, 270);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // PStateGen
            // 
            this.PStateGen.AllowAnimations = true;
            this.PStateGen.BorderRadius = 0;
            // 
            // PStateGen.Content
            // 
            this.PStateGen.Content.AutoScroll = true;
            this.PStateGen.Content.BackColor = System.Drawing.Color.Silver;
            this.PStateGen.Content.Controls.Add(this.DGVStateGenParamm);
            this.PStateGen.Content.Controls.Add(this.vLabel3);
            this.PStateGen.Content.Location = new System.Drawing.Point(1, 1);
            this.PStateGen.Content.Name = "Content";
            this.PStateGen.Content.Size = new System.Drawing.Size(667, 262);
            this.PStateGen.Content.TabIndex = 3;
            this.PStateGen.CustomScrollersIntersectionColor = System.Drawing.Color.Empty;
            this.PStateGen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PStateGen.Location = new System.Drawing.Point(3, 3);
            this.PStateGen.Name = "PStateGen";
            this.PStateGen.Opacity = 1F;
            this.PStateGen.PanelBorderColor = System.Drawing.Color.Transparent;
            this.PStateGen.Size = new System.Drawing.Size(669, 264);
            this.PStateGen.TabIndex = 2;
            this.PStateGen.Text = "vPanel1";
            this.PStateGen.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // DGVStateGenParamm
            // 
            this.DGVStateGenParamm.AllowAnimations = true;
            this.DGVStateGenParamm.AllowCellMerge = true;
            this.DGVStateGenParamm.AllowClipDrawing = true;
            this.DGVStateGenParamm.AllowContextMenuColumnChooser = true;
            this.DGVStateGenParamm.AllowContextMenuFiltering = true;
            this.DGVStateGenParamm.AllowContextMenuGrouping = true;
            this.DGVStateGenParamm.AllowContextMenuSorting = true;
            this.DGVStateGenParamm.AllowCopyPaste = false;
            this.DGVStateGenParamm.AllowDefaultContextMenu = true;
            this.DGVStateGenParamm.AllowDragDropIndication = true;
            this.DGVStateGenParamm.AllowHeaderItemHighlightOnCellSelection = true;
            this.DGVStateGenParamm.AutoUpdateOnListChanged = false;
            this.DGVStateGenParamm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.DGVStateGenParamm.BindingProgressEnabled = false;
            this.DGVStateGenParamm.BindingProgressSampleRate = 20000;
            this.DGVStateGenParamm.CellsArea.AllowCellMerge = true;
            this.DGVStateGenParamm.CellsArea.ConditionalFormattingEnabled = false;
            this.DGVStateGenParamm.ColumnsHierarchy.AllowDragDrop = false;
            this.DGVStateGenParamm.ColumnsHierarchy.AllowResize = true;
            this.DGVStateGenParamm.ColumnsHierarchy.AutoStretchColumns = false;
            this.DGVStateGenParamm.ColumnsHierarchy.Fixed = false;
            this.DGVStateGenParamm.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVStateGenParamm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVStateGenParamm.EnableColumnChooser = false;
            this.DGVStateGenParamm.EnableResizeToolTip = true;
            this.DGVStateGenParamm.EnableToolTips = false;
            this.DGVStateGenParamm.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVStateGenParamm.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Cells;
            this.DGVStateGenParamm.GroupingEnabled = false;
            this.DGVStateGenParamm.HorizontalScroll = 0;
            this.DGVStateGenParamm.HorizontalScrollBarLargeChange = 10;
            this.DGVStateGenParamm.HorizontalScrollBarSmallChange = 1;
            this.DGVStateGenParamm.ImageList = null;
            this.DGVStateGenParamm.Localization = dataGridLocalization35;
            this.DGVStateGenParamm.Location = new System.Drawing.Point(0, 25);
            this.DGVStateGenParamm.MultipleSelectionEnabled = true;
            this.DGVStateGenParamm.Name = "DGVStateGenParamm";
            this.DGVStateGenParamm.PivotColumnsTotalsEnabled = false;
            this.DGVStateGenParamm.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVStateGenParamm.PivotRowsTotalsEnabled = false;
            this.DGVStateGenParamm.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVStateGenParamm.RowsHierarchy.AllowDragDrop = false;
            this.DGVStateGenParamm.RowsHierarchy.AllowResize = true;
            this.DGVStateGenParamm.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.DGVStateGenParamm.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.DGVStateGenParamm.RowsHierarchy.Fixed = false;
            this.DGVStateGenParamm.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVStateGenParamm.ScrollBarsEnabled = false;
            this.DGVStateGenParamm.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVStateGenParamm.SelectionBorderEnabled = true;
            this.DGVStateGenParamm.SelectionBorderWidth = 2;
            this.DGVStateGenParamm.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.FULL_ROW_SELECT;
            this.DGVStateGenParamm.Size = new System.Drawing.Size(667, 237);
            this.DGVStateGenParamm.TabIndex = 1;
            this.DGVStateGenParamm.Text = "vDataGridView1";
            this.DGVStateGenParamm.ToolTipDuration = 5000;
            this.DGVStateGenParamm.ToolTipShowDelay = 1500;
            this.DGVStateGenParamm.VerticalScroll = 0;
            this.DGVStateGenParamm.VerticalScrollBarLargeChange = 10;
            this.DGVStateGenParamm.VerticalScrollBarSmallChange = 1;
            this.DGVStateGenParamm.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.DGVStateGenParamm.VirtualModeCellDefault = false;
            this.DGVStateGenParamm.Resize += new System.EventHandler(this.DGVStateGenParamm_Resize);
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.Color.Transparent;
            this.vLabel3.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.ImageAndText;
            this.vLabel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.vLabel3.Ellipsis = false;
            this.vLabel3.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel3.Location = new System.Drawing.Point(0, 0);
            this.vLabel3.Multiline = true;
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(667, 25);
            this.vLabel3.TabIndex = 0;
            this.vLabel3.Text = "Неисправности";
            this.vLabel3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.vLabel3.UseMnemonics = true;
            this.vLabel3.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // PStateKomm
            // 
            this.PStateKomm.AllowAnimations = true;
            this.PStateKomm.BorderRadius = 0;
            // 
            // PStateKomm.Content
            // 
            this.PStateKomm.Content.AutoScroll = true;
            this.PStateKomm.Content.BackColor = System.Drawing.Color.Silver;
            this.PStateKomm.Content.Controls.Add(this.DGVStateLine);
            this.PStateKomm.Content.Controls.Add(this.vLabel5);
            this.PStateKomm.Content.Location = new System.Drawing.Point(1, 1);
            this.PStateKomm.Content.Name = "Content";
            this.PStateKomm.Content.Size = new System.Drawing.Size(668, 262);
            this.PStateKomm.Content.TabIndex = 3;
            this.PStateKomm.CustomScrollersIntersectionColor = System.Drawing.Color.Empty;
            this.PStateKomm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PStateKomm.Location = new System.Drawing.Point(678, 3);
            this.PStateKomm.Name = "PStateKomm";
            this.PStateKomm.Opacity = 1F;
            this.PStateKomm.PanelBorderColor = System.Drawing.Color.Transparent;
            this.PStateKomm.Size = new System.Drawing.Size(670, 264);
            this.PStateKomm.TabIndex = 3;
            this.PStateKomm.Text = "vPanel1";
            this.PStateKomm.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // DGVStateLine
            // 
            this.DGVStateLine.AllowAnimations = true;
            this.DGVStateLine.AllowCellMerge = true;
            this.DGVStateLine.AllowClipDrawing = true;
            this.DGVStateLine.AllowContextMenuColumnChooser = true;
            this.DGVStateLine.AllowContextMenuFiltering = true;
            this.DGVStateLine.AllowContextMenuGrouping = true;
            this.DGVStateLine.AllowContextMenuSorting = true;
            this.DGVStateLine.AllowCopyPaste = false;
            this.DGVStateLine.AllowDefaultContextMenu = true;
            this.DGVStateLine.AllowDragDropIndication = true;
            this.DGVStateLine.AllowHeaderItemHighlightOnCellSelection = true;
            this.DGVStateLine.AutoUpdateOnListChanged = false;
            this.DGVStateLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.DGVStateLine.BindingProgressEnabled = false;
            this.DGVStateLine.BindingProgressSampleRate = 20000;
            this.DGVStateLine.CellsArea.AllowCellMerge = true;
            this.DGVStateLine.CellsArea.ConditionalFormattingEnabled = false;
            this.DGVStateLine.ColumnsHierarchy.AllowDragDrop = false;
            this.DGVStateLine.ColumnsHierarchy.AllowResize = true;
            this.DGVStateLine.ColumnsHierarchy.AutoStretchColumns = false;
            this.DGVStateLine.ColumnsHierarchy.Fixed = false;
            this.DGVStateLine.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVStateLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVStateLine.EnableColumnChooser = true;
            this.DGVStateLine.EnableResizeToolTip = true;
            this.DGVStateLine.EnableToolTips = false;
            this.DGVStateLine.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVStateLine.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Cells;
            this.DGVStateLine.GroupingEnabled = false;
            this.DGVStateLine.HorizontalScroll = 0;
            this.DGVStateLine.HorizontalScrollBarLargeChange = 10;
            this.DGVStateLine.HorizontalScrollBarSmallChange = 1;
            this.DGVStateLine.ImageList = null;
            this.DGVStateLine.Localization = dataGridLocalization39;
            this.DGVStateLine.Location = new System.Drawing.Point(0, 25);
            this.DGVStateLine.MultipleSelectionEnabled = true;
            this.DGVStateLine.Name = "DGVStateLine";
            this.DGVStateLine.PivotColumnsTotalsEnabled = false;
            this.DGVStateLine.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVStateLine.PivotRowsTotalsEnabled = false;
            this.DGVStateLine.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVStateLine.RowsHierarchy.AllowDragDrop = false;
            this.DGVStateLine.RowsHierarchy.AllowResize = true;
            this.DGVStateLine.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.DGVStateLine.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.DGVStateLine.RowsHierarchy.Fixed = false;
            this.DGVStateLine.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVStateLine.ScrollBarsEnabled = false;
            this.DGVStateLine.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVStateLine.SelectionBorderEnabled = true;
            this.DGVStateLine.SelectionBorderWidth = 2;
            this.DGVStateLine.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.FULL_ROW_SELECT;
            this.DGVStateLine.Size = new System.Drawing.Size(668, 237);
            this.DGVStateLine.TabIndex = 9;
            this.DGVStateLine.Text = "vDataGridView1";
            this.DGVStateLine.ToolTipDuration = 5000;
            this.DGVStateLine.ToolTipShowDelay = 1500;
            this.DGVStateLine.VerticalScroll = 0;
            this.DGVStateLine.VerticalScrollBarLargeChange = 10;
            this.DGVStateLine.VerticalScrollBarSmallChange = 1;
            this.DGVStateLine.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.DGVStateLine.VirtualModeCellDefault = false;
            // 
            // vLabel5
            // 
            this.vLabel5.BackColor = System.Drawing.Color.Transparent;
            this.vLabel5.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.ImageAndText;
            this.vLabel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.vLabel5.Ellipsis = false;
            this.vLabel5.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel5.Location = new System.Drawing.Point(0, 0);
            this.vLabel5.Multiline = true;
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(668, 25);
            this.vLabel5.TabIndex = 8;
            this.vLabel5.Text = "Состояние зон";
            this.vLabel5.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.vLabel5.UseMnemonics = true;
            this.vLabel5.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Controls.Add(this.PStateDeviceRR, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 270);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(1351, 262);
            this.tableLayoutPanel4.TabIndex = 1;
            // 
            // PStateDeviceRR
            // 
            this.PStateDeviceRR.AllowAnimations = true;
            this.PStateDeviceRR.BorderRadius = 0;
            // 
            // PStateDeviceRR.Content
            // 
            this.PStateDeviceRR.Content.AutoScroll = true;
            this.PStateDeviceRR.Content.BackColor = System.Drawing.Color.Silver;
            this.PStateDeviceRR.Content.Controls.Add(this.DGVStateDeviceRR);
            this.PStateDeviceRR.Content.Controls.Add(this.vLabel6);
            this.PStateDeviceRR.Content.Location = new System.Drawing.Point(1, 1);
            this.PStateDeviceRR.Content.Name = "Content";
            this.PStateDeviceRR.Content.Size = new System.Drawing.Size(1343, 254);
            this.PStateDeviceRR.Content.TabIndex = 3;
            this.PStateDeviceRR.CustomScrollersIntersectionColor = System.Drawing.Color.Empty;
            this.PStateDeviceRR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PStateDeviceRR.Location = new System.Drawing.Point(3, 3);
            this.PStateDeviceRR.Name = "PStateDeviceRR";
            this.PStateDeviceRR.Opacity = 1F;
            this.PStateDeviceRR.PanelBorderColor = System.Drawing.Color.Transparent;
            this.PStateDeviceRR.Size = new System.Drawing.Size(1345, 256);
            this.PStateDeviceRR.TabIndex = 8;
            this.PStateDeviceRR.Text = "vPanel1";
            this.PStateDeviceRR.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // DGVStateDeviceRR
            // 
            this.DGVStateDeviceRR.AllowAnimations = true;
            this.DGVStateDeviceRR.AllowCellMerge = true;
            this.DGVStateDeviceRR.AllowClipDrawing = true;
            this.DGVStateDeviceRR.AllowContextMenuColumnChooser = true;
            this.DGVStateDeviceRR.AllowContextMenuFiltering = true;
            this.DGVStateDeviceRR.AllowContextMenuGrouping = true;
            this.DGVStateDeviceRR.AllowContextMenuSorting = true;
            this.DGVStateDeviceRR.AllowCopyPaste = false;
            this.DGVStateDeviceRR.AllowDefaultContextMenu = true;
            this.DGVStateDeviceRR.AllowDragDropIndication = true;
            this.DGVStateDeviceRR.AllowHeaderItemHighlightOnCellSelection = true;
            this.DGVStateDeviceRR.AutoUpdateOnListChanged = false;
            this.DGVStateDeviceRR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.DGVStateDeviceRR.BindingProgressEnabled = false;
            this.DGVStateDeviceRR.BindingProgressSampleRate = 20000;
            this.DGVStateDeviceRR.CellsArea.AllowCellMerge = true;
            this.DGVStateDeviceRR.CellsArea.ConditionalFormattingEnabled = false;
            this.DGVStateDeviceRR.ColumnsHierarchy.AllowDragDrop = false;
            this.DGVStateDeviceRR.ColumnsHierarchy.AllowResize = true;
            this.DGVStateDeviceRR.ColumnsHierarchy.AutoStretchColumns = false;
            this.DGVStateDeviceRR.ColumnsHierarchy.Fixed = false;
            this.DGVStateDeviceRR.ColumnsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVStateDeviceRR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVStateDeviceRR.EnableColumnChooser = false;
            this.DGVStateDeviceRR.EnableResizeToolTip = true;
            this.DGVStateDeviceRR.EnableToolTips = false;
            this.DGVStateDeviceRR.GridLinesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVStateDeviceRR.GridLinesDisplayMode = VIBlend.WinForms.DataGridView.GridLinesDisplayMode.Cells;
            this.DGVStateDeviceRR.GroupingEnabled = false;
            this.DGVStateDeviceRR.HorizontalScroll = 0;
            this.DGVStateDeviceRR.HorizontalScrollBarLargeChange = 10;
            this.DGVStateDeviceRR.HorizontalScrollBarSmallChange = 1;
            this.DGVStateDeviceRR.ImageList = null;
            this.DGVStateDeviceRR.Localization = dataGridLocalization40;
            this.DGVStateDeviceRR.Location = new System.Drawing.Point(0, 25);
            this.DGVStateDeviceRR.MultipleSelectionEnabled = true;
            this.DGVStateDeviceRR.Name = "DGVStateDeviceRR";
            this.DGVStateDeviceRR.PivotColumnsTotalsEnabled = false;
            this.DGVStateDeviceRR.PivotColumnsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVStateDeviceRR.PivotRowsTotalsEnabled = false;
            this.DGVStateDeviceRR.PivotRowsTotalsMode = VIBlend.WinForms.DataGridView.PivotTotalsMode.AllHierarchies;
            this.DGVStateDeviceRR.RowsHierarchy.AllowDragDrop = false;
            this.DGVStateDeviceRR.RowsHierarchy.AllowResize = true;
            this.DGVStateDeviceRR.RowsHierarchy.CompactStyleRenderingEnabled = false;
            this.DGVStateDeviceRR.RowsHierarchy.CompactStyleRenderingItemsIndent = 15;
            this.DGVStateDeviceRR.RowsHierarchy.Fixed = false;
            this.DGVStateDeviceRR.RowsHierarchy.ShowExpandCollapseButtons = true;
            this.DGVStateDeviceRR.ScrollBarsEnabled = false;
            this.DGVStateDeviceRR.SelectionBorderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.DGVStateDeviceRR.SelectionBorderEnabled = true;
            this.DGVStateDeviceRR.SelectionBorderWidth = 2;
            this.DGVStateDeviceRR.SelectionMode = VIBlend.WinForms.DataGridView.vDataGridView.SELECTION_MODE.FULL_ROW_SELECT;
            this.DGVStateDeviceRR.Size = new System.Drawing.Size(1343, 229);
            this.DGVStateDeviceRR.TabIndex = 6;
            this.DGVStateDeviceRR.Text = "vDataGridView1";
            this.DGVStateDeviceRR.ToolTipDuration = 5000;
            this.DGVStateDeviceRR.ToolTipShowDelay = 1500;
            this.DGVStateDeviceRR.VerticalScroll = 0;
            this.DGVStateDeviceRR.VerticalScrollBarLargeChange = 10;
            this.DGVStateDeviceRR.VerticalScrollBarSmallChange = 1;
            this.DGVStateDeviceRR.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            this.DGVStateDeviceRR.VirtualModeCellDefault = false;
            this.DGVStateDeviceRR.Resize += new System.EventHandler(this.DGVStateDeviceRR_Resize);
            // 
            // vLabel6
            // 
            this.vLabel6.BackColor = System.Drawing.Color.Transparent;
            this.vLabel6.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.ImageAndText;
            this.vLabel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.vLabel6.Ellipsis = false;
            this.vLabel6.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.vLabel6.Location = new System.Drawing.Point(0, 0);
            this.vLabel6.Multiline = true;
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(1343, 25);
            this.vLabel6.TabIndex = 0;
            this.vLabel6.Text = "Состояние радиоустройств";
            this.vLabel6.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.vLabel6.UseMnemonics = true;
            this.vLabel6.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Файл конфигурации |*.cpg";
            this.saveFileDialog1.OverwritePrompt = false;
            // 
            // ilTemp
            // 
            this.ilTemp.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilTemp.ImageSize = new System.Drawing.Size(256, 20);
            this.ilTemp.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btUpdate
            // 
            this.btUpdate.AllowAnimations = true;
            this.btUpdate.BackColor = System.Drawing.Color.Transparent;
            this.btUpdate.BackgroundImage = global::SettingPribors.Properties.Resources.refresh;
            this.btUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btUpdate.Image = global::SettingPribors.Properties.Resources.refresh;
            this.btUpdate.ImageAbsolutePosition = new System.Drawing.Point(0, 0);
            this.btUpdate.Location = new System.Drawing.Point(2, 70);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.RoundedCornersMask = ((byte)(15));
            this.btUpdate.Size = new System.Drawing.Size(25, 35);
            this.btUpdate.StretchImage = true;
            this.btUpdate.TabIndex = 9;
            this.btUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.vToolTip1.SetToolTip(this.btUpdate, "Обновить");
            this.btUpdate.UseAbsoluteImagePositioning = true;
            this.btUpdate.UseVisualStyleBackColor = false;
            this.btUpdate.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WHIDBEY;
            this.btUpdate.Visible = false;
            this.btUpdate.Click += new System.EventHandler(this.btUpdateStateGen_Click);
            // 
            // vToolTip1
            // 
            this.vToolTip1.AutomaticDelay = 1000;
            this.vToolTip1.AutoPopDelay = 5000;
            this.vToolTip1.InitialDelay = 500;
            this.vToolTip1.ReshowDelay = 200;
            // 
            // vStripsRenderer1
            // 
            this.vStripsRenderer1.RenderedMenuStrip = this.menuStrip1;
            this.vStripsRenderer1.RenderedStatusStrip = this.statusStrip1;
            this.vStripsRenderer1.RenderedToolStrip = this.menuStrip1;
            vToolStripProfessionalRenderer1.RoundedEdges = true;
            vToolStripProfessionalRenderer1.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.OFFICE2010_SILVER;
            this.vStripsRenderer1.Renderer = vToolStripProfessionalRenderer1;
            this.vStripsRenderer1.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.AUREOLA;
            // 
            // infoProgressBar
            // 
            this.infoProgressBar.BackColor = System.Drawing.Color.Transparent;
            this.infoProgressBar.Controls.Add(this.labelInfo);
            this.infoProgressBar.Location = new System.Drawing.Point(963, 27);
            this.infoProgressBar.Name = "infoProgressBar";
            this.infoProgressBar.RoundedCornersMask = ((byte)(15));
            this.infoProgressBar.Size = new System.Drawing.Size(392, 36);
            this.infoProgressBar.TabIndex = 10;
            this.infoProgressBar.Text = "vProgressBar1";
            this.infoProgressBar.Value = 0;
            this.infoProgressBar.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            this.infoProgressBar.Visible = false;
            // 
            // labelInfo
            // 
            this.labelInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelInfo.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.ImageAndText;
            this.labelInfo.Ellipsis = false;
            this.labelInfo.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.labelInfo.Location = new System.Drawing.Point(3, 5);
            this.labelInfo.Multiline = false;
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(232, 25);
            this.labelInfo.TabIndex = 11;
            this.labelInfo.Text = "Label";
            this.labelInfo.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.labelInfo.UseMnemonics = true;
            this.labelInfo.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Файл конфигурации |*.cpg";
            this.openFileDialog1.ValidateNames = false;
            // 
            // labNummPribor
            // 
            this.labNummPribor.BackColor = System.Drawing.Color.WhiteSmoke;
            this.labNummPribor.DisplayStyle = VIBlend.WinForms.Controls.LabelItemStyle.ImageAndText;
            this.labNummPribor.Ellipsis = false;
            this.labNummPribor.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labNummPribor.ForeColor = System.Drawing.Color.Red;
            this.labNummPribor.ImageAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.labNummPribor.Location = new System.Drawing.Point(443, 32);
            this.labNummPribor.Multiline = true;
            this.labNummPribor.Name = "labNummPribor";
            this.labNummPribor.Size = new System.Drawing.Size(514, 25);
            this.labNummPribor.TabIndex = 11;
            this.labNummPribor.Text = "Label";
            this.labNummPribor.TextAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.labNummPribor.UseMnemonics = true;
            this.labNummPribor.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.WINDOWS8;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.BackgroundImage = global::SettingPribors.Properties.Resources.fon;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1359, 673);
            this.Controls.Add(this.labNummPribor);
            this.Controls.Add(this.infoProgressBar);
            this.Controls.Add(this.btUpdate);
            this.Controls.Add(this.vTabControl2);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1365, 700);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Поиск прибора...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.vTabControl2.ResumeLayout(false);
            this.vTabControl2.PerformLayout();
            this.vTabPage8.ResumeLayout(false);
            this.vTabPage9.ResumeLayout(false);
            this.vTabPage10.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.sCKey.Panel1.ResumeLayout(false);
            this.sCKey.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sCKey)).EndInit();
            this.sCKey.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vGroupBox3.ResumeLayout(false);
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox2.ResumeLayout(false);
            this.vGroupBox2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.vTabPage11.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelReservKomm.Content.ResumeLayout(false);
            this.panelReservKomm.ResumeLayout(false);
            this.panelGennKomm.Content.ResumeLayout(false);
            this.panelGennKomm.ResumeLayout(false);
            this.vTPMap.ResumeLayout(false);
            this.panelMap.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.vTabPage12.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.PStateGen.Content.ResumeLayout(false);
            this.PStateGen.ResumeLayout(false);
            this.PStateKomm.Content.ResumeLayout(false);
            this.PStateKomm.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.PStateDeviceRR.Content.ResumeLayout(false);
            this.PStateDeviceRR.ResumeLayout(false);
            this.infoProgressBar.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
