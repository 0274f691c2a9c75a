/*
 * Lets the user pick a hanging roof component and its layout options, then hands the choice back
 * to the caller through dicFormVal, layoutType, CurrentComponent and DialogResult.OK. On load,
 * LoadComponentsCategorys reads the catalog XML and lists the categories that have both a family
 * file and a matching image. LoadComponentItems then fills the icon list for the selected hang
 * type and category. RefreshLayout enables the draw button for that category and shows its
 * parameter boxes, and LoadCachedParameters fills the visible, enabled boxes from the parameter
 * XML. Selecting an item opens its .rfa file for the preview pane. On close, the box values are
 * written back to the parameter XML and every family document the form opened is closed without
 * saving.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using HYCodeBase.XmlUtility;
using WelviVio;
using WelviVio.Controls;
using WelviVio.LIB;
using WelviVio.LIB.HYControls;
using WelviVio.Revit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using View = Autodesk.Revit.DB.View;
using Form = System.Windows.Forms.Form;
using Control = System.Windows.Forms.Control;
using TextBox = System.Windows.Forms.TextBox;
using Label = System.Windows.Forms.Label;

namespace RoofComponents
{
    /// <summary>
    /// 悬挂构件窗体
    /// </summary>
    public partial class RoofComponentsForm : Form
    {
        // 悬挂构件
        public RoofComponents CurrentComponent { get; set; }
        // 窗体参数
        public Dictionary<int, string> dicFormVal = null;
        // 布局方式
        public LayoutType layoutType;
        //全局
        UIApplication _uiApp;
        /// <summary>
        /// Active document taken at construction; its Revit version number is part of every family
        /// path built here, and it is the document EditFamily is called on.
        /// </summary>
        Document _doc;
        /// <summary>
        /// Catalog file read by LoadRoofCom; the first four child nodes of each entry are read as
        /// name, category, hang type and drawing way.
        /// </summary>
        string componentsXmlPath;
        /// <summary>
        /// Family documents opened by ReadFamily. They are closed unsaved before another family is
        /// opened and again when the form closes, so at most one opened family stays tracked at a
        /// time.
        /// </summary>
        List<Document> openDoc = new List<Document>();
        //预览是否处于隐藏状态
        bool isPreviewHidden = true;
        /// <summary>
        /// DPI scale factors filled in by WinDPIManager in the constructor; 1 means no scaling.
        /// They scale the 10-pixel margins used when the form grows, e.g. 10 * 1.25 adds 12.5,
        /// rounded by Convert.ToInt32.
        /// </summary>
        double scale_X = 1;
        double scale_Y = 1;

        //原始窗体大小
        int FORM_INIT_WIDTH;
        /// <summary>
        /// Designer size captured after InitializeComponent; the width is restored when the preview
        /// is hidden and the height when a category needs only one row of boxes.
        /// </summary>
        int FORM_INIT_HEIGHT;

        //全部构件参数
        List<RoofComponents> lstComponents = new List<RoofComponents>();

        /// <summary>
        /// Shared helper: LoadCachedParameters loads the parameter XML into it, and FormClosed
        /// selects and saves nodes through it. The save therefore depends on a load done earlier
        /// when a component was selected.
        /// </summary>
        XmlHelper _xmlHelper;
        /// <summary>
        /// Per-component cached input values, keyed by element name equal to the component name.
        /// </summary>
        string parametersXmlPath;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="uiApp"></param>
        public RoofComponentsForm(UIApplication uiApp)
        {
            // Both XML files live under Product.DataLocation. The catalog path is
            // componentsXmlPath and the cached values path is parametersXmlPath.
            componentsXmlPath = Product.DataLocation + "WindowParams.xml";
            _xmlHelper = new XmlHelper();
            parametersXmlPath = Product.DataLocation + "RoofComponents.xml";

            // Must run before Width and Height are read, because the form size comes from the
            // designer's ClientSize.
            InitializeComponent();

            //窗体初始长宽
            this.FORM_INIT_WIDTH = this.Width;
            this.FORM_INIT_HEIGHT = this.Height;
            // Overwrites the default 1.0 factors with the current screen DPI scaling.
            WinDPIManager.GetWinFormXYDpi(ref scale_X, ref scale_Y);
            this.Icon = Resource.WelviVioIcon;
            _uiApp = uiApp;
            // The form needs an active UI document at construction.
            _doc = uiApp.ActiveUIDocument.Document;
        }

        private void RoofComponentsForm_Load(object sender, EventArgs e)
        {
            // Order matters. The catalog and category list must exist before items are listed, the
            // parameter boxes must be shown before cached values are filled, and SetParamVal only
            // fills visible, enabled boxes. Selecting the first item and category also fires the
            // selection handlers, which repeat parts of this chain.
            LoadComponentsCategorys();
            LoadComponentItems();
            RefreshLayout();
            LoadCachedParameters();

        }
        /// <summary>
        /// Switching between the two hang-type radios raises CheckedChanged on both of them, so the
        /// category and item lists are rebuilt twice per switch. LoadComponentsCategorys selects
        /// index 0, and that also fires lstCategory_SelectedIndexChanged.
        /// </summary>
        private void rdoDouble_CheckedChanged(object sender, EventArgs e)
        {
            this.Icon = Resource.WelviVioIcon;
            LoadComponentsCategorys();
            LoadComponentItems();
        }

        private void rdoSingle_CheckedChanged(object sender, EventArgs e)
        {
            LoadComponentsCategorys();
            LoadComponentItems();
        }

        /// <summary>
        /// The item list is filtered by category, so it is rebuilt first; RefreshLayout then
        /// matches the buttons and boxes to the new category.
        /// </summary>
        private void lstCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadComponentItems();
            RefreshLayout();
        }

        /// <summary>
        /// Free layout. The visible, enabled box values are snapshotted into dicFormVal. Setting
        /// DialogResult closes a modal form, and that runs FormClosed, which snapshots and persists
        /// the values again.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (lvwComponents.SelectedItems.Count == 0)
            {

                HYMessageBox.Show("必须选择悬挂构件!");
                return;
            }
            dicFormVal = GetFormVal();
            layoutType = LayoutType.Free;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Same as free drawing except layoutType is AlongWall; UpdateDrawButtons normally leaves
        /// only one of the two buttons enabled.
        /// </summary>
        private void btnAlongWall_Click(object sender, EventArgs e)
        {
            if (lvwComponents.SelectedItems.Count == 0)
            {
                HYMessageBox.Show("必须选择悬挂构件!");
                return;
            }
            dicFormVal = GetFormVal();
            layoutType = LayoutType.AlongWall;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 窗体关闭时发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RoofComponentsForm_FormClosed(object sender, FormClosedEventArgs e)
        {

            // Persists the inputs of the selected component. The values are written by position
            // into the elements returned after selecting the node named after the component. For
            // example, if only txtParam3 is visible and enabled with "200", dicFormVal is
            // {3:"200"} and elements[0] receives "200".
            if (lvwComponents.SelectedItems.Count > 0)
            {

                RoofComponents roof = (RoofComponents)lvwComponents.SelectedItems[0].Tag;
                //记录缓存参数
                dicFormVal = GetFormVal();
                //查找此名称的节点
                _xmlHelper.SelectNode(roof.Name);
                List<XmlElement> elements = _xmlHelper.GetElements();
                int num = 0;
                foreach (KeyValuePair<int, string> item in dicFormVal)
                {
                    elements[num].InnerText = item.Value;
                    num++;
                }
                _xmlHelper.SaveXml("");

            }
            // The preview control is released before the family documents it displays are closed.
            ShowPreview(null);
            openDoc.ForEach(d => d.Close(false));

        }

        /// <summary>
        /// KeyPreview is set in the designer, so Escape reaches this handler even while a child
        /// control has focus.
        /// </summary>
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close(); //按ESC键退出窗体
            }
        }

        /// <summary>
        /// Reopens the selected family, which refreshes the preview, then toggles the preview pane
        /// by resizing the form. If the family file is missing, the method returns before the
        /// toggle. Showing widens the form by the preview group width plus a scaled margin: 253 +
        /// 10 = 263 pixels at scale 1.
        /// </summary>
        private void btnOpenFamily_Click(object sender, EventArgs e)
        {
            if (this.lvwComponents.SelectedItems.Count > 0)
            {
                RoofComponents family = (RoofComponents)lvwComponents.SelectedItems[0].Tag;



                string filePath = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(_doc),
                    "悬挂构件", family.Category + family.Name + ".rfa");
                if (!File.Exists(filePath))
                {
                    HYMessageBox.Show("此族不存在!");
                    return;
                }
                OpenDoc(filePath);

            }
            if (this.isPreviewHidden)
            {
                // The preview group box sits at x = 603, beyond the initial client width of 602,
                // so it becomes visible only when the form is widened.
                this.Size = new System.Drawing.Size(Convert.ToInt32(this.FORM_INIT_WIDTH + this.hYGroupBoxBlackSide2.Width + 10 * this.scale_X), this.Height);
                this.btnOpenFamily.Text = "<<隐藏预览";
                isPreviewHidden = false;
            }
            else
            {
                Size = new System.Drawing.Size(this.FORM_INIT_WIDTH, this.Height);
                btnOpenFamily.Text = "显示预览>>";
                isPreviewHidden = true;
            }

        }

        /// <summary>
        /// Clears the placeholder text "选填" as soon as it appears in the box. Setting Text to ""
        /// raises TextChanged again, but the second call no longer matches and stops. The other
        /// four handlers do the same for their own boxes.
        /// </summary>
        private void txtParam1_TextChanged(object sender, EventArgs e)
        {
            if (this.txtParam1.Text == "选填")
            {
                this.txtParam1.Text = "";
            }
        }

        private void txtParam2_TextChanged(object sender, EventArgs e)
        {
            if (this.txtParam2.Text == "选填")
            {
                this.txtParam2.Text = "";
            }
        }

        private void txtParam4_TextChanged(object sender, EventArgs e)
        {
            if (this.txtParam4.Text == "选填")
            {
                this.txtParam4.Text = "";
            }

        }

        private void txtParam3_TextChanged(object sender, EventArgs e)
        {
            if (this.txtParam3.Text == "选填")
            {
                this.txtParam3.Text = "";
            }

        }

        private void txtParam5_TextChanged(object sender, EventArgs e)
        {
            if (this.txtParam5.Text == "选填")
            {
                this.txtParam5.Text = "";
            }

        }

        /// <summary>
        /// 在右键菜单弹出时选择对应的item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LvwComponents_MouseUp(object sender, MouseEventArgs e)
        {
            // Clicking empty space in the list view clears its selection. When that happens and an
            // item still has focus, that item is reselected, so both draw buttons keep a selected
            // component to work with.
            if (this.lvwComponents.SelectedItems.Count == 0 && this.lvwComponents.FocusedItem != null
                && this.lvwComponents.GetItemAt(e.X, e.Y) == null)
            {
                this.lvwComponents.FocusedItem.Selected = true;
            }
        }

        private void lvwComponents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The layout is refreshed first so the right boxes are visible and enabled before
            // cached values are filled into them. If the family file is missing, CurrentComponent
            // and the cached values are left unchanged.
            RefreshLayout();
            if (lvwComponents.SelectedItems.Count > 0)
            {
                RoofComponents roof = (RoofComponents)lvwComponents.SelectedItems[0].Tag;
                string filePath = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(_doc),
                      "悬挂构件", roof.Category + roof.Name + ".rfa");

                if (!File.Exists(filePath))
                {

                    return;
                }

                OpenDoc(filePath);
                CurrentComponent = roof;
            }
            LoadCachedParameters();
        }

        /// <summary>
        /// 融合选项改变时切换相关输入框的可用状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkMerge_CheckedChanged(object sender, EventArgs e)
        {
            // Enables or disables a box only when its paired label's text contains the given
            // keyword; other boxes keep their current state. Disabled boxes are skipped by
            // SetParamVal and GetFormVal, so this choice also decides which values are filled and
            // returned.
            if (this.chkMerge.Checked)
            {
                if (this.lblParam1.Text.Contains("KeywordA"))
                {
                    this.txtParam1.Enabled = true;
                }
                if (this.lblParam2.Text.Contains("KeywordA") || this.lblParam2.Text.Contains("KeywordB"))
                {
                    this.txtParam2.Enabled = true;
                }
                if (this.lblParam3.Text.Contains("KeywordB"))
                {
                    this.txtParam3.Enabled = true;
                }
            }
            else
            {
                if (this.lblParam1.Text.Contains("KeywordA"))
                {
                    this.txtParam1.Enabled = false;
                }
                if (this.lblParam2.Text.Contains("KeywordA") || this.lblParam2.Text.Contains("KeywordB"))
                {
                    this.txtParam2.Enabled = false;
                }
                if (this.lblParam3.Text.Contains("KeywordB"))
                {
                    this.txtParam3.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 临时参数打开xml
        /// </summary>
        private void LoadCachedParameters()
        {
            // Reloads the parameter XML on every call. It collects the inner text of each child of
            // every element whose name equals the component name, in document order, e.g. children
            // "100" and "50" give ["100", "50"]. SetParamVal then assigns these to the visible,
            // enabled boxes by position.
            if (this.lvwComponents.SelectedItems.Count > 0)
            {
                RoofComponents roof = (RoofComponents)this.lvwComponents.SelectedItems[0].Tag;
                _xmlHelper.LoadXml(parametersXmlPath, "参数列表");
                List<XmlElement> lstEntity = _xmlHelper.GetElements().Where(e => e.Name == roof.Name).ToList();
                List<string> constraints = new List<string>();
                foreach (var item in lstEntity)
                {
                    for (int i = 0; i < item.ChildNodes.Count; i++)
                    {
                        string inText = item.ChildNodes[i].InnerText;
                        constraints.Add(inText);
                    }
                }
                SetParamVal(roof.Category, constraints);
            }
        }

        /// <summary>
        /// 根据所选分类的绘制方式启用对应的绘制按钮
        /// </summary>
        private void UpdateDrawButtons()
        {
            // The first catalog entry, in catalog order, whose category matches decides: an
            // along-wall entry enables only btnAlongWall, and a free entry enables only btnOk.
            // Hang type is not checked here. If no entry matches, both buttons keep their previous
            // state.
            if (this.lstCategory.Items.Count == 0)
            {
                return;
            }
            string category = this.lstCategory.SelectedItem.ToString();
            if (category == null)
            {
                return;
            }
            foreach (RoofComponents item in lstComponents)
            {
                if (item.Category == category && item.Way == "沿墙绘制")
                {
                    this.btnOk.Enabled = false;
                    this.btnAlongWall.Enabled = true;
                    return;
                }
                if (item.Category == category && item.Way == "自由绘制")
                {
                    this.btnOk.Enabled = true;
                    this.btnAlongWall.Enabled = false;
                    return;
                }
            }
        }

        /// <summary>
        /// 根据所选分类显示对应的参数输入框并调整窗体大小
        /// </summary>
        private void UpdateParameterControls()
        {
            // Hides every text box, label and the merge box, then shows the set for the selected
            // category. The else-if chain is checked in order, so the CategoryA test comes before
            // any hang-type test, and double-hang CategoryB is matched before single-hang
            // CategoryB. If lstComponents is empty the loop never runs and all controls stay
            // hidden.
            if (this.lstCategory.Items.Count == 0)
            {
                return;
            }
            string hangType = IsDoubleHangChecked() ? "双悬挂" : "单悬挂";
            string category = this.lstCategory.SelectedItem.ToString();
            string componentName = null;
            if (lvwComponents.SelectedItems.Count > 0)
            {
                componentName = ((RoofComponents)lvwComponents.SelectedItems[0].Tag).Name;
            }
            if (hangType == null || category == null)
            {
                return;
            }
            // Visibility is reset here, but Enabled is not, so each branch sets txtParam3.Enabled
            // explicitly when it shows that box.
            ClearTextBox();
            foreach (RoofComponents item in lstComponents)
            {
                if (category == "CategoryA")
                {
                    this.lblTopHeight.Visible = true;
                    this.lblTopHeight.Text = "距离顶部高度";
                    this.txtParam3.Visible = true;
                    this.Size = new System.Drawing.Size(this.Width, FORM_INIT_HEIGHT);
                }
                else if (hangType == "双悬挂" && category == "CategoryB")
                {
                    this.lblParam1.Visible = true;
                    this.lblParam1.Text = "叶宽度(无效果)";
                    this.txtParam1.Visible = true;
                    this.lblParam2.Visible = true;
                    this.lblParam2.Text = "ParameterA";
                    this.txtParam2.Visible = true;
                    this.lblParam3.Visible = true;
                    this.lblParam3.Text = "构件与墙体之间净距";
                    this.txtParam3.Visible = true;
                    this.txtParam3.Enabled = true;
                    this.Size = new System.Drawing.Size(this.Width, FORM_INIT_HEIGHT);
                }
                else if (category == "CategoryC" || category == "CategoryD")
                {
                    this.Size = new System.Drawing.Size(this.Width, FORM_INIT_HEIGHT);
                }
                else if (category == "CategoryE")
                {
                    this.lblParam3.Visible = true;
                    this.lblParam3.Text = "ParameterB";
                    this.txtParam3.Visible = true;
                    this.txtParam3.Enabled = true;
                    this.Size = new System.Drawing.Size(this.Width, FORM_INIT_HEIGHT);
                }
                else if (category == "CategoryF")
                {
                    this.lblParam3.Visible = true;
                    this.lblParam3.Text = "ParameterC";
                    this.txtParam3.Visible = true;
                    this.txtParam3.Enabled = true;
                    this.Size = new System.Drawing.Size(this.Width, FORM_INIT_HEIGHT);
                }
                else if (category == "CategoryG")
                {
                    this.lblAltParam1.Visible = true;
                    this.lblAltParam1.Text = "横向长度";
                    this.txtParam1.Visible = true;
                    this.lblAltParam2.Visible = true;
                    this.lblAltParam2.Text = "横向间距";
                    this.txtParam2.Visible = true;
                    this.lblAltParam3.Visible = true;
                    this.lblAltParam3.Text = "ParameterD";
                    this.txtParam3.Visible = true;
                    this.txtParam3.Enabled = true;
                    this.lblAltParam4.Visible = true;
                    this.lblAltParam4.Text = "竖向长度";
                    this.txtParam4.Visible = true;
                    this.chkMerge.Visible = true;
                    // Setting Checked to true raises chkMerge_CheckedChanged if the box was
                    // unchecked, which re-applies the keyword-based enabling.
                    this.chkMerge.Checked = true;
                    // A second row of boxes sits at y = 430, so the height grows by one box height
                    // plus a scaled margin: 21 + 10 = 31 pixels at scale 1. The same rule applies
                    // to CategoryJ.
                    this.Size = new System.Drawing.Size(this.Width, Convert.ToInt32(FORM_INIT_HEIGHT + this.txtParam4.Height + 10 * scale_Y));
                }
                else if (category == "CategoryH")
                {
                    this.lblAltParam2.Visible = true;
                    this.lblAltParam2.Text = "横向长度";
                    this.txtParam2.Visible = true;
                    this.lblAltParam3.Visible = true;
                    this.lblAltParam3.Text = "横向间距";
                    this.txtParam3.Visible = true;
                    this.txtParam3.Enabled = true;
                    this.chkMerge.Visible = true;
                    this.chkMerge.Checked = true;
                    this.Size = new System.Drawing.Size(this.Width, FORM_INIT_HEIGHT);
                }
                else if (category == "CategoryI")
                {
                    this.lblParam3.Visible = true;
                    this.lblParam3.Text = "ParameterE";
                    this.txtParam3.Visible = true;
                    this.txtParam3.Enabled = true;
                    this.Size = new System.Drawing.Size(this.Width, FORM_INIT_HEIGHT);
                }
                else if (hangType == "单悬挂" && category == "CategoryB")
                {
                    this.lblParam1.Visible = true;
                    this.lblParam1.Text = "叶宽度(无效果)";
                    this.txtParam1.Visible = true;
                    this.lblParam2.Visible = true;
                    this.lblParam2.Text = "横向搭接距离";
                    this.txtParam2.Visible = true;
                    this.lblParam3.Visible = true;
                    this.lblParam3.Text = "构件与墙体之间净距";
                    this.txtParam3.Visible = true;
                    this.txtParam3.Enabled = true;
                    this.Size = new System.Drawing.Size(this.Width, FORM_INIT_HEIGHT);
                }
                else if (category == "CategoryJ")
                {
                    this.lblParam1.Visible = true;
                    this.lblParam1.Text = "叶宽度(无效果)";
                    this.txtParam1.Visible = true;
                    this.lblParam2.Visible = true;
                    this.lblParam2.Text = "横向搭接距离";
                    this.txtParam2.Visible = true;
                    this.lblParam3.Visible = true;
                    this.lblParam3.Text = "构件与墙体之间净距";
                    this.txtParam3.Visible = true;
                    this.txtParam3.Enabled = true;
                    this.lblParam4.Visible = true;
                    this.lblParam4.Text = "自生长距离(无效果)";
                    this.txtParam4.Visible = true;
                    this.lblParam5.Visible = true;
                    this.lblParam5.Text = "竖向搭接距离";
                    this.txtParam5.Visible = true;
                    this.Size = new System.Drawing.Size(this.Width, Convert.ToInt32(FORM_INIT_HEIGHT + this.txtParam4.Height + 10 * scale_Y));
                }
                else if (category == "CategoryK")
                {
                    this.lblParam3.Visible = true;
                    this.lblParam3.Text = "ParameterF";
                    this.txtParam3.Visible = true;
                    // Only ComponentA gets an editable txtParam3. For any other component the box
                    // is shown disabled, so its value is neither filled from the cache nor
                    // returned.
                    if (componentName == "ComponentA")
                    {
                        this.txtParam3.Enabled = true;
                    }
                    else
                    {
                        this.txtParam3.Enabled = false;
                    }
                    this.Size = new System.Drawing.Size(this.Width, FORM_INIT_HEIGHT);
                }
                else if (category == "CategoryL")
                {
                    this.lblAltParam2.Visible = true;
                    this.lblAltParam2.Text = "ParameterD";
                    this.txtParam2.Visible = true;
                    this.lblAltParam3.Visible = true;
                    this.lblAltParam3.Text = "竖向长度";
                    this.txtParam3.Visible = true;
                    this.txtParam3.Enabled = true;
                    this.Size = new System.Drawing.Size(this.Width, FORM_INIT_HEIGHT);
                }
                // Runs at the end of each pass, after that pass has set the boxes' visibility and
                // Enabled state.
                LoadCachedParameters();
            }
        }

        private bool IsDoubleHangChecked()
        {
            return this.rdoDouble.Checked;
        }

        private void LoadComponentItems()
        {
            // The list items and the image list are cleared together so that each item's
            // ImageIndex stays aligned with the image added just before it.
            this.lvwComponents.Items.Clear();
            this.imageList1.Images.Clear();
            if (this.lstCategory.Items.Count == 0)
            {
                return;
            }
            string category = this.lstCategory.SelectedItem.ToString();
            if (category == null)
            {
                return;
            }
            List<RoofComponents> components = null;
            if (rdoDouble.Checked)
            {
                components = lstComponents.Where(r => r.Type == "双悬挂").Where(r => r.Category == category).ToList();
            }
            else
            {
                components = lstComponents.Where(r => r.Type == "单悬挂").Where(r => r.Category == category).ToList();
            }

            //遍历,如果有图片添加图片
            for (int i = 0; i < components.Count; i++)
            {
                // A component is listed only if its family file exists, named category plus name
                // plus .rfa under the version-specific family folder.
                if (!File.Exists(Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(_doc),
                       "悬挂构件", components[i].Category + components[i].Name + ".rfa")))
                {
                    continue;
                }

                Image icon = null;

                string nameStr = components[i].Name;
                // Image path layout: the family image root, then the hang type folder, then the
                // category folder, then category plus name plus .png. For type T, category C and
                // name N this is T\C\CN.png; a component without this image is not listed.
                string imagePath = Path.Combine(new[] { Product.FamilyImageLocation, "悬挂构件", components[i].Type, components[i].Category, components[i].Category + nameStr + ".png" });
                if (File.Exists(imagePath))
                {
                    // The file image is copied into a new Bitmap and then disposed, so the image
                    // file on disk is not held open by the list.
                    using (Image image = Image.FromFile(imagePath, true))
                    {
                        icon = new Bitmap(image);
                    }
                }
                if (icon != null)
                {
                    imageList1.Images.Add(icon);//添加图片

                    var item = new ListViewItem();

                    item.ImageIndex = imageList1.Images.Count - 1;
                    item.Text = nameStr;
                    item.Tag = components[i];
                    this.lvwComponents.Items.Add(item);
                }

            }
            if (lvwComponents.Items.Count > 0)
            {
                // Selecting item 0 raises lvwComponents_SelectedIndexChanged, which opens that
                // family for preview and loads its cached values.
                this.lvwComponents.Select();
                this.lvwComponents.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// 读取数据目录下的构件列表xml文件
        /// </summary>
        List<RoofComponents> LoadRoofCom()
        {
            // Each catalog element needs at least four child nodes in the order name, category,
            // hang type, drawing way; the order is positional, not by tag name.
            List<RoofComponents> components = new List<RoofComponents>();

            XmlHelper helper = new XmlHelper();
            helper.LoadXml(componentsXmlPath, "参数列表");
            foreach (XmlElement element in helper.GetElements())
            {
                RoofComponents component = new RoofComponents();
                component.Name = element.ChildNodes[0].InnerText;
                component.Category = element.ChildNodes[1].InnerText;
                component.Type = element.ChildNodes[2].InnerText;
                component.Way = element.ChildNodes[3].InnerText;
                components.Add(component);
            }
            return components;
        }
        /// <summary>
        /// 打开族文档
        /// </summary>
        /// <param name="curFamily"></param>
        private void OpenDoc(FamilySymbol curFamily)
        {
            if (curFamily == null)
            {
                return;
            }
            // The document returned by EditFamily is not added to openDoc, so neither close loop
            // closes it.
            var document = _doc.EditFamily(curFamily.Family);
            ShowPreview(document);
        }

        private void OpenDoc(string path)
        {
            // The preview is released first, then the previously opened families are closed
            // unsaved and forgotten. Only after that is the new family opened and shown.
            ShowPreview(null);
            openDoc.ForEach(d => d.Close(false));
            openDoc.Clear();
            Document document = ReadFamily(path);
            ShowPreview(document);
        }

        private Document ReadFamily(string path)
        {
            Document doc = null;
            try
            {
                // Only documents that opened successfully are tracked. On failure the user is told
                // and null is returned, so ShowPreview leaves the preview empty.
                doc = _uiApp.Application.OpenDocumentFile(path);
                openDoc.Add(doc);
            }
            catch (Exception)
            {
                MessageBox.Show("在此次执行过程中，此族已被打开或关联丢失！", "提示");
            }
            return doc;
        }

        private void ShowPreview(Document document)
        {
            // The preview view is chosen among printable views in this order: the 3D view named
            // "{三维}", then any 3D view, then any floor plan. With none of these, or with a null
            // document, the pane is emptied. Any previous control is disposed before it is
            // replaced.
            PreviewControl control = this.previewHost.Child as PreviewControl;
            //如果族文档为null则清空预览
            if (document == null)
            {
                if (control != null)
                {
                    control.Dispose();
                    control = null;
                    this.previewHost.Child = null;
                }
                return;
            }

            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(View));

            IEnumerable<View> views = collector.Cast<View>().Where(v => v.CanBePrinted);

            View previewView = null;
            foreach (var item in views)
            {
                if (item.ViewType == ViewType.ThreeD && item.Name == "{三维}")
                {
                    previewView = item; break;
                }
            }
            if (previewView == null)
            {
                foreach (var item in views)
                {
                    if (item.ViewType == ViewType.ThreeD)
                    {
                        previewView = item; break;
                    }
                }
            }

            if (previewView == null)
            {
                foreach (var item in views)
                {
                    if (item.ViewType == ViewType.FloorPlan)
                    {
                        previewView = item; break;
                    }
                }
            }
            if (previewView == null)
            {
                if (control != null)
                {
                    control.Dispose();
                    control = null;
                    this.previewHost.Child = null;
                }
                return;
            }

            if (control != null)
            {
                control.Dispose();
            }
            this.previewHost.Child = new PreviewControl(document, previewView.Id);


        }


        /// <summary>
        /// components owns imageList1, so disposing the container frees the list view's icons.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 将参数值依次填入面板上可用的textbox控件
        /// </summary>
        /// <param name="roof"></param>
        private void SetParamVal(string roof, List<string> constraints)
        {
            // Only direct children of the form are scanned, which is where the designer places
            // txtParam1 through txtParam5. The boxes are sorted by name and filled positionally.
            // For example, visible txtParam2 and txtParam3 with values ["10", "20"] get "10" and
            // "20" in that order. constraints must hold at least one value per box; extra values
            // are ignored.
            List<TextBox> textBoxes = new List<TextBox>();
            foreach (Control item in this.Controls)
            {
                if (item is TextBox)
                {
                    TextBox t = (TextBox)item;
                    if (t.Visible && t.Enabled)
                    {
                        textBoxes.Add(t);
                    }
                }
            }
            textBoxes = textBoxes.OrderBy(o => o.Name).ToList();
            int num = 0;
            foreach (var item in textBoxes)
            {
                item.Text = constraints[num];
                num++;
            }
        }

        /// <summary>
        /// 返回面板上的textbox参数
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, string> GetFormVal()
        {

            // Keys come from the last character of the box name, so txtParam3 maps to key 3. This
            // needs single-digit name endings and gives one key per box. For example, txtParam3 =
            // "200" and txtParam1 = "50" give {1:"50", 3:"200"} after sorting.
            Dictionary<int, string> values = new Dictionary<int, string>();
            foreach (Control item in this.Controls)
            {
                if (item is TextBox)
                {
                    TextBox t = (TextBox)item;
                    if (t.Visible && t.Enabled)
                    {
                        string name = t.Name;
                        name = name.Substring(name.Length - 1, 1);
                        values.Add(Convert.ToInt32(name), t.Text);
                    }

                }

            }
            values = values.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
            return values;
        }

        private void ClearTextBox()
        {
            // Only hides controls; their text and Enabled state are kept until a category branch
            // sets them again.
            foreach (Control item in this.Controls)
            {

                if (item is TextBox)
                {
                    ((TextBox)item).Visible = false;

                }
                else if (item is Label)
                {
                    ((Label)item).Visible = false;

                }

            }
            this.chkMerge.Visible = false;
        }

        /// <summary>
        /// 根据所选分类刷新绘制按钮和参数输入框
        /// </summary>
        private void RefreshLayout()
        {
            // Buttons first, then the boxes; UpdateParameterControls also loads the cached values
            // for the selected component.
            UpdateDrawButtons();
            UpdateParameterControls();
        }

        /// <summary>
        /// 查询xml文件,获取构件以及类型
        /// </summary>
        /// <returns></returns>
        private void LoadComponentsCategorys()
        {
            // Reloads the catalog into lstComponents on every call, even when the family folder is
            // missing and the method returns with an empty category list.
            this.lstCategory.Items.Clear();
            this.lstComponents = LoadRoofCom();

            string familyDir = Path.Combine(Product.FamilyLocation, RevitVersion.GetVersionNumber(_doc), "悬挂构件");

            string imgeDir = Assist.AssistFunc.GetAppRootPath() + "\\RoofComponents\\ixrobex\\family_image\\悬挂构件";
            if (!Directory.Exists(familyDir))
            {
                return;
            }
            List<RoofComponents> lstComponents_Temp = null;
            if (rdoDouble.Checked)
            {
                lstComponents_Temp = this.lstComponents.Where(r => r.Type == "双悬挂").ToList();
                imgeDir = Path.Combine(imgeDir, "双悬挂");
            }
            else
            {
                lstComponents_Temp = this.lstComponents.Where(r => r.Type == "单悬挂").ToList();
                imgeDir = Path.Combine(imgeDir, "单悬挂");
            }
            // Family file names without extension, e.g. CN for CN.rfa, are compared with image
            // names without extension; both are built as category plus name.
            List<string> fileNameList = Directory.GetFiles(familyDir).ToList().Select(n => Path.GetFileNameWithoutExtension(n)).ToList();
            //根据目录添加不同的类型
            foreach (var item in lstComponents_Temp)
            {
                // A category is listed once if its image folder for the chosen hang type contains
                // at least one image whose name matches a family file. For example, CN.png in
                // folder C alongside CN.rfa gives num = 1, so C is listed.
                string _imgeDir = Path.Combine(imgeDir, item.Category);
                if (Directory.Exists(_imgeDir))
                {
                    List<string> imageFileNameList = Directory.GetFiles(_imgeDir).ToList().Select(n => Path.GetFileNameWithoutExtension(n)).ToList();
                    int num = 0;
                    foreach (var file in imageFileNameList)
                    {
                        foreach (var file2 in fileNameList)
                        {
                            if (file2 == file)
                            {
                                num++;
                            }
                        }
                    }
                    if (num != 0)
                    {
                        if (imageFileNameList.Count > 0)
                        {
                            if (!this.lstCategory.Items.Contains(item.Category))
                            {
                                this.lstCategory.Items.Add(item.Category);
                            }
                        }
                    }

                }
            }
            if (this.lstCategory.Items.Count > 0)
            {
                // After Clear nothing is selected, so selecting index 0 raises
                // lstCategory_SelectedIndexChanged, which fills the items for the first category.
                this.lstCategory.SetSelected(0, true);
            }
        }
    }
}
