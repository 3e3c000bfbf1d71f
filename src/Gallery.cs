/*
 * Renders an ASP.NET image gallery control: a div of stacked image containers with only the
 * selected one visible, an optional navigation bar of numbered cells with previous and next
 * buttons, and inline JavaScript that switches images through an imageRotator object from an
 * embedded script. Images come from the Images collection declared in markup, from DataBind over a
 * DataSource, and at render time from files in ImageFolder, each appended with the next index.
 * OnInit registers the script and derives CSS class names, and OnPreRender writes the
 * navigation-item styles into a header style block under those names. RenderContents emits its
 * script before the markup, so container and button IDs are set before the image divs and
 * navigation cells use them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.IO;
using ImageGallery.Design;
using System.Windows.Forms;

namespace ImageGallery
{
    /// <summary>
    /// Web control whose outer tag is a div; ParseChildren(true) makes nested markup elements map
    /// to the style properties and the Images collection rather than to child controls.
    /// </summary>
    [Designer(typeof(ImageGallery.Design.GalleryDesigner))]
    [ParseChildren(true)]
    [PersistChildren(false)]
    [ToolboxData("<{0}:Gallery runat=server></{0}:Gallery>")]
    public class Gallery : WebControl
	{
        //html based fields
        private string _imageFolder = string.Empty;
        /// <summary>
        /// Comma-separated search patterns; BindImagesFromFolder splits on commas and trims each
        /// entry, so "*.gif, *.jpg" yields the patterns "*.gif" and "*.jpg".
        /// </summary>
        private string _imagesExtensions = "*.gif, *.jpg, *.bmp";
        private bool _showTitle = false;
        private bool _showDescription = false;
        private bool _showNavigationBar = true;
        private bool _autoNext = false;
        private int _autoNextAfter = 5;
        private bool _showNextButton = true;
        private bool _showPreviousButton = true;
        private string _nextButtonText = ">";
        private string _previousButtonText = "<";
        private int _selecteditemIndex = -1;

        /// <summary>
        /// Holds only null, an IListSource or an IEnumerable, as enforced by the DataSource setter.
        /// </summary>
        private object _dataSource = null;
        private string _dataImageField = string.Empty;
        private string _dataTitleField = string.Empty;
        private string _dataDescriptionField = string.Empty;
        /// <summary>
        /// Created lazily by the Images getter; entries are added by markup parsing, DataBind and
        /// the folder scan, in that order of arrival.
        /// </summary>
        private ImageCollection _images = null;
        /// <summary>
        /// The style fields are created on first read by their properties, so callers can test
        /// IsEmpty without a null check.
        /// </summary>
        private Style _imageStyle = null;
        private Style _titleStyle = null;
        private Style _descriptionStyle = null;
        private TableItemStyle _navigationBarStyle = null;
        private TableStyle _navigationItemBarStyle = null;
        private TableItemStyle _navigationItemBarItemStyle = null;
        private TableItemStyle _navigationItemBarHoverItemStyle = null;
        private TableItemStyle _navigationItemBarSelectedItemStyle = null;
        private ImageChangeStyle _imageChangeStyle = ImageChangeStyle.Simple;


        /// <summary>
        /// Class names set in OnInit from ClientID with the suffixes _0, _1 and _2; OnPreRender
        /// writes CSS rules under these names and DrawNavigationBarItem puts them on the cells, so
        /// both must see the same values.
        /// </summary>
        internal string CssClassName = string.Empty;
        internal string CssHoverClassName = string.Empty;
        internal string CssSelectedClassName = string.Empty;

        [Category("Data")]
        [Description("Get or set the data source")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            // Returns the stored object unchanged; GetDataSource is where it is turned into an
            // enumerable.
            get
            {
                return _dataSource;
            }

            set
            {
                // A DataTable passes because it implements IListSource; any other type is rejected
                // with an ArgumentException that has no message.
                if (value == null || value is IListSource || value is IEnumerable)
                {
                    _dataSource = value;
                }
                else
                {
                    throw new ArgumentException();
                }
                
            }
        }

        [Category("Data")]
        [Description("Field name of data source which contains URL of the image.")]
        public string DataImageField
        {
            // The Data*Field getters turn null into an empty string, which
            // BindImagesFromDataSource treats as "field not used".
            get
            {
                return _dataImageField == null ? string.Empty : _dataImageField;
            }
            set
            {
                _dataImageField = value;
            }
        }
        [Category("Data")]
        [Description("Field name of data source which contains Title of the image.")]
        public string DataTitleField
        {
            get
            {
                return _dataTitleField == null ? string.Empty : _dataTitleField;
            }
            set
            {
                _dataTitleField = value;
            }
        }
        [Category("Data")]
        [Description("Field name of data source which contains description of the image.")]
        public string DataDescriptionField
        {
            get
            {
                return _dataDescriptionField == null ? string.Empty : _dataDescriptionField;
            }
            set
            {
                _dataDescriptionField = value;
            }
        }

        [Category("Behavior")]
        [Description("true for show image description.")]
        public ImageChangeStyle ImageChangeStyle
        {
            get { return _imageChangeStyle; }
            set { _imageChangeStyle = value; }
        }
        [Category("Behavior")]
        [Description("true for automatically select next image after certaint period of time.")]
        public bool AutoNext
        {
            get { return _autoNext; }
            set { _autoNext = value; }
        }
        [Category("Behavior")]
        [Description("Time inverval in seconds for auto next image. ")]
        public int AutoNextAfter
        {
            get { return _autoNextAfter; }
            set 
            {
                // Only values of 2 or more are stored; 1, 0 or a negative number throws and leaves
                // the previous value in place.
                if (value > 1)
                {
                    _autoNextAfter = value;
                }
                else
                {
                    throw new Exception("Interval should be greater then 1.");
                }
            }
        }

        [Description("true for show image title.")]
        [Category("Appearance")]
        public bool ShowTitle
        {
            get { return _showTitle; }
            set { _showTitle = value; }
        }
        [Category("Appearance")]
        [Description("true for show image description.")]
        public bool ShowDescription
        {
            get { return _showDescription; }
            set { _showDescription = value; }
        }
        [Category("Appearance")]
        [Description("true for show navigation description.")]
        public bool ShowNavigationBar
        {
            get { return _showNavigationBar; }
            set { _showNavigationBar = value; }
        }
        [Category("Appearance")]
        [Description("true for show next image button in navigation bar.")]
        public bool ShowNextButton
        {
            get { return _showNextButton; }
            set { _showNextButton = value; }
        }
        [Category("Appearance")]
        [Description("true for show previous image button in navigation bar.")]
        public bool ShowPreviousButton
        {
            get { return _showPreviousButton; }
            set { _showPreviousButton = value; }
        }
        [Category("Appearance")]
        [Description("get or set the text of the next button.")]
        public string NextButtonText
        {
            // Button text is written into the navigation cell as is, without HTML encoding.
            get { return _nextButtonText == null ? string.Empty : _nextButtonText; }
            set { _nextButtonText = value; }
        }
        [Category("Appearance")]
        [Description("get or set the text of the previous button.")]
        public string PreviousButtonText
        {
            get { return _previousButtonText == null ? string.Empty : _previousButtonText; }
            set { _previousButtonText = value; }
        }

        [Category("Styles")]
        [Description("Style of Image")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Style ImageStyle
        {
            // Each style getter creates an empty style on first access, so reading it is enough to
            // make IsEmpty checks valid.
            get
            {
                if (_imageStyle == null)
                    _imageStyle = new Style();
                return _imageStyle;
            }
            set { _imageStyle = value; }
        }

        [Category("Styles")]
        [Description("Style of image Title")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Style TitleStyle
        {
            get
            {
                if (_titleStyle == null)
                    _titleStyle = new Style();
                return _titleStyle;
            }
            set { _titleStyle = value; }
        }

        [Category("Styles")]
        [Description("Style of image description")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Style DescriptionStyle
        {
            get
            {
                if (_descriptionStyle == null)
                    _descriptionStyle = new Style();
                return _descriptionStyle;
            }
            set { _descriptionStyle = value; }
        }
        [Category("Styles")]
        [Description("Style of Navigational bar.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle NavigationBarStyle
        {
            get
            {
                if (_navigationBarStyle == null)
                    _navigationBarStyle = new TableItemStyle();
                return _navigationBarStyle;
            }
            set { _navigationBarStyle = value; }
        }
        [Category("Styles")]
        [Description("Style of Navigational Item bar.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableStyle NavigationItemBarStyle
        {
            get
            {
                if (_navigationItemBarStyle == null)
                    _navigationItemBarStyle = new TableStyle();
                return _navigationItemBarStyle;
            }
            set { _navigationItemBarStyle = value; }
        }
        [Category("Styles")]
        [Description("Style for the item of the Navigational item bar.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle NavigationItemBarItemStyle
        {
            get
            {
                if (_navigationItemBarItemStyle == null)
                    _navigationItemBarItemStyle = new TableItemStyle();
                return _navigationItemBarItemStyle;
            }
            set { _navigationItemBarItemStyle = value; }
        }
        [Category("Styles")]
        [Description("Style for the item of the Navigational hover item bar.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle NavigationItemBarHoverItemStyle
        {
            get
            {
                if (_navigationItemBarHoverItemStyle == null)
                    _navigationItemBarHoverItemStyle = new TableItemStyle();
                return _navigationItemBarHoverItemStyle;
            }
            set { _navigationItemBarHoverItemStyle = value; }
        }
        [Category("Styles")]
        [Description("Style for the item of the Navigational hover item bar.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle NavigationItemBarSelectedItemStyle
        {
            get
            {
                if (_navigationItemBarSelectedItemStyle == null)
                    _navigationItemBarSelectedItemStyle = new TableItemStyle();
                return _navigationItemBarSelectedItemStyle;
            }
            set { _navigationItemBarSelectedItemStyle = value; }
        }

        [Description("Path of the image folder.")]
        [Editor(typeof(ImageFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ImageFolder
        {
            // A null folder reads as empty, which makes BindImagesFromFolder skip the folder scan.
            get { return _imageFolder != null ? _imageFolder : string.Empty; }
            set
            {
                _imageFolder = value;
            }
        }
        [Description("Extension of those images which you want to display from image Folder.")]
        public string ImagesExtensions
        {
            get { return _imagesExtensions == null ? string.Empty : _imagesExtensions; }
            set { _imagesExtensions = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Images")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ImageCollection Images
        {
            // No setter exists; markup and code fill the lazily created collection in place.
            get
            {
                if(_images == null)
                _images = new ImageCollection();
                return _images;
            }
        }


        protected override HtmlTextWriterTag TagKey
        {
            get
            {
                // The control's outer element is a div, which AddAttributesToRender styles with
                // display:table.
                return HtmlTextWriterTag.Div;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Points the shared JavaScript helper at this control so the script object and method
            // names it produces belong to this gallery.
            JavaScript.Gallery = this;
            // With ClientID "Gallery1" the three classes become "Gallery1_0", "Gallery1_1" and
            // "Gallery1_2".
            this.CssClassName = this.ClientID + "_0";
            this.CssHoverClassName = this.ClientID + "_1";
            this.CssSelectedClassName = this.ClientID + "_2";
            // The include is registered under one key, so several galleries on a page share a
            // single script tag for the embedded ImageRotator.js resource.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("imageRotator"))
            {
                Page.ClientScript.RegisterClientScriptInclude(this.GetType(), "imageRotator", Page.ClientScript.GetWebResourceUrl(this.GetType(), "ImageGallery.res.ImageRotator.js"));
            }

            base.OnInit(e);
        }

        /// <summary>
        /// The style block is only built when at least one navigation-item style has content, and
        /// it needs the page head to be a server control because Page.Header is used.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            //server side cachind
            if (!NavigationItemBarItemStyle.IsEmpty || !NavigationItemBarHoverItemStyle.IsEmpty || !NavigationItemBarSelectedItemStyle.IsEmpty)
            {
                string styleId = UniqueID + "_style";
                // Looking the block up by ID first means a second PreRender for the same control
                // adds no duplicate style element.
                HtmlGenericControl styleControl = (HtmlGenericControl)Page.Header.FindControl(styleId);
                if (styleControl == null)
                {
                    styleControl = new HtmlGenericControl("style");
                    styleControl.Attributes.Add("type", "text/css");
                    styleControl.ID = styleId;
                    //NavigationItemBarItemStyle
                    StringBuilder strStyle = new StringBuilder();
                    if (!NavigationItemBarItemStyle.IsEmpty)
                    {
                        // Rules are appended in the order normal, hover, selected; GetCssClass
                        // returns an empty string for a style with no attributes, so that rule is
                        // simply absent.
                        strStyle.Append(GetCssClass(CssClassName, NavigationItemBarItemStyle) + "\n");
                    }
                    //NavigationItemBarHoverItemStyle
                    if (!NavigationItemBarHoverItemStyle.IsEmpty)
                    {
                        strStyle.Append(GetCssClass(CssHoverClassName, NavigationItemBarHoverItemStyle));
                    }
                    //NavigationItemBarSelectedItemStyle
                    if (!NavigationItemBarSelectedItemStyle.IsEmpty)
                    {
                        strStyle.Append(GetCssClass(CssSelectedClassName, NavigationItemBarSelectedItemStyle));
                    }
                    styleControl.InnerText = strStyle.ToString();
                    // Added to the head during PreRender so the rules are emitted before the body
                    // where the cells reference the classes.
                    Page.Header.Controls.Add(styleControl);
                }
            }
            base.OnPreRender(e);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // display:table on the outer div lets it size around the image and navigation content.
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "table");
            if (DesignMode)
            {
                // In the designer an empty gallery gets a fixed 300px width and padding so it
                // stays visible and selectable.
                if (Images.Count == 0)
                {
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Padding, "2px");
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "300px");
                }
            }
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            // every OnInit of a page runs before any render, so the script names are taken from
            // this gallery again here
            JavaScript.Gallery = this;

            // Folder images are appended on each render after any images from markup or DataBind,
            // taking the next indexes.
            BindImagesFromFolder();
            //Image is that image which should display at first, and it should be taken fromimage collection.
            Image selImage = null;

            // Inner div that holds one container per image; only the selected container is
            // displayed.
            output.RenderBeginTag(HtmlTextWriterTag.Div);
            if (this.DesignMode)
            {
                //design time images are to be taken from server
                GetSelectedImage(out selImage);
                // At design time only the selected image is drawn, with its URL mapped to a
                // physical path by AddImageControl.
                AddImageControl(output, selImage, true);
            }
            else
            {
                // Must run before the loop below: it assigns each image its ContainerID and
                // NavigationBarItemID and picks the selected image.
                GenerateJavascript(output, out selImage);
                //---start normal case
                //generate image boxes
                foreach (Image oImage in Images)
                {
                    // selImage is non-null whenever Images has entries, because GenerateJavascript
                    // starts from Images[0].
                    bool selected = oImage.Index == selImage.Index;
                    AddImageControl(output, oImage, selected);
                }
            }
            output.RenderEndTag();

            // -1 means no image is selected, so DrawNavigationalBar marks no cell.
            int selectedIndex = selImage == null ? -1 : selImage.Index;

            //draw navigation images
            if (ShowNavigationBar)
            {
                // The navigation bar is rendered after the image div and outside it, but still
                // inside the control's outer div.
                DrawNavigationalBar(output, selectedIndex);
            }

            //drar javascript
            if (!this.DesignMode && selImage != null)
            {
                // This second script block relies on the rotator and selected-item variables
                // declared by the block written in GenerateJavascript earlier in the output.
                output.Write("<script type='text/javascript'>");

                if (ShowNavigationBar)
                {
                    // Records the navigation cell of the initially selected image so the
                    // client-side handlers know which cell to restyle on the next change.
                    output.Write(JavaScript.SelectedItemObjectName + " = document.getElementById('" + selImage.NavigationBarItemID + "');");
                    if (ShowNextButton)
                    {
                        // The next and previous client functions are only written when their
                        // buttons are shown, and the onclick handlers in DrawNavigationBarItem
                        // call them by name.
                        output.Write(JavaScript.GetNextMethod());
                    }
                    if (ShowPreviousButton)
                    {
                        output.Write(JavaScript.GetPreviousMethod());
                    }
                }

                // Starts the client rotator on the server-chosen image so the visible container
                // and the client state agree.
                output.Write(JavaScript.ImageRotatorObjectName + ".selectedIndex = " + selImage.Index.ToString() + ";");
                output.Write(JavaScript.ImageRotatorObjectName + ".selectedImage = document.getElementById('" + selImage.ContainerID + "');");
                   
                
                if (AutoNext)
                {
                    output.Write(JavaScript.GetAutoNextMethod());
                }
                output.Write("</script>");
                //--end of normal case
            }
        }

        public override void DataBind()
        {
            // Only appends records from DataSource to Images; it does not clear the collection, so
            // calling it twice adds each record twice.
            BindImagesFromDataSource();
        }

        /// <summary>
        /// Writes a script block that creates the client rotator for this ClientID, declares the
        /// selected-item variable, registers one client image per entry of Images, then appends the
        /// switching and mouse functions.
        /// </summary>
        void GenerateJavascript(HtmlTextWriter output, out Image selImage)
        {
            StringBuilder strJS = new StringBuilder();
            //declare image rotator object
            selImage = Images.Count > 0 ? Images[0] : null;
            strJS.Append("<script type='text/javascript'>");
            strJS.Append("var " + JavaScript.ImageRotatorObjectName + " = new imageRotator('" + this.ClientID + "' , 200,200);");
            strJS.Append("var " + JavaScript.SelectedItemObjectName + " = null;");
            strJS.Append("var img1;");
            //<container, buttonid, imgsrc, imgalt>
            string strAddImage = "img1 = new image(\"{0}\", \"{1}\",\"{2}\",\"{3}\");" + JavaScript.ImageRotatorObjectName + ".addImage(img1);";
            foreach (Image o in Images)
            {
                // With ClientID "Gallery1" the image at index 2 gets container
                // "Gallery1_ImageContainer2" and button "Gallery1_button2"; AddImageControl and
                // DrawNavigationalBar reuse these IDs.
                o.ContainerID = this.ClientID + "_ImageContainer" + o.Index.ToString();
                o.NavigationBarItemID = this.ClientID + "_button" + o.Index.ToString();
                // Value and name go through EncodeJsString because they are placed inside
                // double-quoted JavaScript strings in the page.
                strJS.Append(string.Format(strAddImage, o.ContainerID, o.NavigationBarItemID, EncodeJsString(o.Value), EncodeJsString(o.Name)));
                if (o.Selected)
                {
                    selImage = o;
                }
            }
            //image switching code
            strJS.Append(JavaScript.GetSelectImageFunction());
            // Mouse and click functions are only needed when navigation cells exist to call them.
            if (ShowNavigationBar)
            {
                //notification code
                strJS.Append(JavaScript.GetMouseOutFunction());
                strJS.Append(JavaScript.GetMouseOverFunction());
                strJS.Append(JavaScript.GetMouseClickFunction());
            }
            strJS.Append("</script>");
            output.Write(strJS.ToString());
        }

        /// <summary>
        /// Renders one image container div; unselected containers get display:none so the client
        /// script can reveal them by ID.
        /// </summary>
        void AddImageControl(HtmlTextWriter output, Image image, bool isSelected)
        {
            output.AddAttribute(HtmlTextWriterAttribute.Id, image.ContainerID);
            output.AddAttribute(HtmlTextWriterAttribute.Name, image.ContainerID);
            output.AddAttribute(HtmlTextWriterAttribute.Width, "100%");
            output.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
            string strImageSrc = image.ImageUrl;
            if (isSelected)
            {
                output.AddStyleAttribute(HtmlTextWriterStyle.Display, "block");
                // The designer cannot resolve site URLs, so the selected image's URL is swapped
                // for a physical file path there.
                if (this.DesignMode && strImageSrc != string.Empty)
                {
                    strImageSrc = GetDesignTimeImagePath(strImageSrc);
                }
            }
            else
            {
                output.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            output.RenderBeginTag(HtmlTextWriterTag.Div);
            System.Web.UI.WebControls.Image imgControl = new System.Web.UI.WebControls.Image();
            // IDs follow the same pattern as the containers, e.g. "Gallery1_Image2" for index 2.
            imgControl.ID = this.ClientID + "_Image" + image.Index.ToString();
            imgControl.ImageUrl = strImageSrc;
            // ImageStyle is only applied when it has content, so an unset style adds no attributes
            // to the img tag.
            if (!ImageStyle.IsEmpty) imgControl.ApplyStyle(this.ImageStyle);
            imgControl.RenderControl(output);
            // Title and description are drawn inside the same container, so they show and hide
            // with their image.
            if (ShowTitle)
            {
                DrawTitle(output, image);
            }
            if (ShowDescription)
            {
                DrawDescription(output, image);
            }

            output.RenderEndTag();
        }

        /// <summary>
        /// Adds one image per file in ImageFolder that matches each extension pattern, using the
        /// file name as name and value; nothing is added in design mode or when ImageFolder is
        /// empty.
        /// </summary>
        void BindImagesFromFolder()
        {
            if (DesignMode)
                return;
            if (ImageFolder.Length == 0)
                return;
            try
            {
                string imageFolderPath = GetPhysicalFolderPath(ImageFolder);
                //create default image extension
                string[] arrImageExtensions = ImagesExtensions.Split(',');
                if (arrImageExtensions == null || arrImageExtensions.Length == 0)
                    arrImageExtensions = new string[] { "*.jpg" };

                foreach (string strImageExtension in arrImageExtensions)
                {
                    // Only the top folder is searched, and a file that matches two patterns is
                    // added once for each of them.
                    string[] arrImageFiles = Directory.GetFiles(imageFolderPath, strImageExtension.Trim(), SearchOption.TopDirectoryOnly);
                    foreach (string imageFile in arrImageFiles)
                    {
                        string fileName = Path.GetFileName(imageFile);
                        string imageValue = fileName;
                        // Backslashes become slashes, so "~\\photos" with file a.jpg gives the URL
                        // "~/photos/a.jpg".
                        string strAbsoluteImageUrl = ImageFolder.Replace('\\', '/') + "/" + fileName;
                        //bilding caption.
                        string title = "";
                        string description = "";
                        bool selected = false;

                        //add created image in image list
                        AddImage(fileName, imageValue, strAbsoluteImageUrl, title, description, selected);
                    }
                }
            }
            catch (DirectoryNotFoundException dnfException)
            {
                // Both handlers rethrow the caught exception, so any failure of the folder scan
                // ends the render.
                throw dnfException;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        /// <summary>
        /// Reads each record through TypeDescriptor, so both plain objects with properties and
        /// DataRowView rows with columns work; a configured field name that the record lacks throws
        /// ArgumentException.
        /// </summary>
        void BindImagesFromDataSource()
        {
            if (DesignMode)
                return;
            IEnumerable records = GetDataSource();
            // Without an image field nothing is bound, even if title or description fields are
            // set.
            if (records == null || DataImageField == string.Empty)
                return;
            foreach (object record in records)
            {
                //get data item.
                PropertyDescriptorCollection col = TypeDescriptor.GetProperties(record);
                //create image.
                string imageValue = "", name = "", imageUrl = "";
                if (DataImageField != string.Empty)
                {
                    if (col[DataImageField] == null)
                    {
                        throw new ArgumentException("Invalid field name " + this.DataImageField);
                    }
                    // The field value is turned into text with ToString, so a numeric or other
                    // typed column is used as its string form.
                    imageUrl = col[DataImageField].GetValue(record).ToString();
                }
                //bilding caption.
                string title = "";
                if (DataTitleField != string.Empty)
                {
                    if (col[DataTitleField] == null)
                    {
                        throw new ArgumentException("Invalid field name " + this.DataTitleField);
                    }
                    title = col[DataTitleField].GetValue(record).ToString();
                }
                string description = "";
                if (DataDescriptionField != string.Empty)
                {
                    if (col[DataDescriptionField] == null)
                    {
                        throw new ArgumentException("Invalid field name " + this.DataDescriptionField);
                    }
                    description = col[DataDescriptionField].GetValue(record).ToString();
                }
                //is selected.
                bool selected = false;
                //add created image in image list
                AddImage(name, imageValue, imageUrl, title, description, selected);
            }
        }

        /// <summary>
        /// Returns the data source as something enumerable: an IEnumerable is used directly, an
        /// IListSource such as a DataTable is asked for its list, and null gives null.
        /// </summary>
        IEnumerable GetDataSource()
        {
            if (this.DataSource == null)
                return null;
            //form enumerable dataSource.
            IEnumerable enumerableDataSource = this.DataSource as IEnumerable;
            if (enumerableDataSource != null)
            {
                return enumerableDataSource;
            }
            //form IlistData source.
            IListSource listSourceDataSource = this.DataSource as IListSource;
            if (listSourceDataSource != null)
            {
                return listSourceDataSource.GetList();
            }
            return null;
        }

        /// <summary>
        /// Renders a div containing a one-row table: an optional previous cell, one cell per image
        /// labelled with its zero-based index, and an optional next cell.
        /// </summary>
        void DrawNavigationalBar(HtmlTextWriter output, int selectedIndex)
        {
            if (!NavigationBarStyle.IsEmpty)
            {
                // Style attributes added before RenderBeginTag go onto the tag opened next, so
                // this style lands on the outer div and the next one on the table.
                NavigationBarStyle.AddAttributesToRender(output);
            }
            output.RenderBeginTag(HtmlTextWriterTag.Div);
            //div start

            if (!NavigationItemBarStyle.IsEmpty)
            {
                NavigationItemBarStyle.AddAttributesToRender(output);
            }
            output.RenderBeginTag(HtmlTextWriterTag.Table);
            //tabale start
            output.RenderBeginTag(HtmlTextWriterTag.Tr);
            //tr start

            //show previous button if required.
            if (ShowPreviousButton)
            {
                DrawNavigationBarItem(output, this.UniqueID + "_Pre", PreviousButtonText, -1, NavigationBarButtonType.Previous, false);
            }

            //draw only three boxes at design time
            int totalImageCount = this.Images.Count;
            // An empty gallery in the designer gets three placeholder cells with the first marked
            // selected, so the bar's look can be previewed.
            if (DesignMode && Images.Count == 0)
            {
                totalImageCount = 3;
                selectedIndex = 0;
            }
            //draw image selection boxes.
            for(int imgCount = 0 ; imgCount < totalImageCount ; imgCount++)
            {
                // Placeholder cells have no image and get an empty ID.
                string itemId = imgCount < Images.Count ? Images[imgCount].NavigationBarItemID : string.Empty;
                // Cell text is the zero-based index, so three images give the cells "0", "1" and
                // "2".
                DrawNavigationBarItem(output, itemId, imgCount.ToString(), imgCount, NavigationBarButtonType.Simple, imgCount == selectedIndex);
            }

            //show next button if required.
            if (ShowNextButton)
            {
                DrawNavigationBarItem(output, this.UniqueID + "_Next", NextButtonText, -1, NavigationBarButtonType.Next, false);
            }

            output.RenderEndTag();
            //tr end
            output.RenderEndTag();
            //table end
            output.RenderEndTag();
            //div end
        }

        /// <summary>
        /// Renders one navigation cell; the selected style is used when the cell is selected and
        /// that style has content, otherwise the normal item style if it has content, otherwise no
        /// class.
        /// </summary>
        void DrawNavigationBarItem(HtmlTextWriter output , string itemID, string text, int index , NavigationBarButtonType buttonType , bool isSelected)
        {
            //chose the style of the button
            string cssClass = string.Empty;
            if (isSelected && !NavigationItemBarSelectedItemStyle.IsEmpty)
            {
                // The header style block may not be there in the designer, so the style attributes
                // are also written inline in that case.
                if (DesignMode)
                {
                    NavigationItemBarSelectedItemStyle.AddAttributesToRender(output);
                }
                cssClass = CssSelectedClassName;
            }
            else if (!NavigationItemBarItemStyle.IsEmpty)
            {
                if (DesignMode)
                {
                    NavigationItemBarItemStyle.AddAttributesToRender(output);
                }
                cssClass = CssClassName;
            }
            
            // The cell ID is the one the client code looks up with getElementById for the selected
            // item.
            output.AddAttribute(HtmlTextWriterAttribute.Id , itemID);
            output.AddAttribute(HtmlTextWriterAttribute.Name, itemID);
            output.AddStyleAttribute(HtmlTextWriterStyle.Cursor, "pointer");

            switch (buttonType)
            {
                case NavigationBarButtonType.Next :
                    output.AddAttribute(HtmlTextWriterAttribute.Onclick, "javascript:" + JavaScript.NextImageMethodName + "()");
                    break;
                case NavigationBarButtonType.Previous :
                    output.AddAttribute(HtmlTextWriterAttribute.Onclick, "javascript:" + JavaScript.PreviousImageMethodName + "()");
                    break;
                default:
                    // Numbered cells pass their index and the cell itself, e.g. index 1 gives the
                    // handler call with 1 and this.
                    output.AddAttribute(HtmlTextWriterAttribute.Onclick, "javascript:" + JavaScript.ChangeImageMethodName + "(" + index + ", this)");
                    break;
            }
            if (cssClass != string.Empty)
            {
                output.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            }
            //code for css hover effect
            if (!NavigationItemBarHoverItemStyle.IsEmpty)
            {
                output.AddAttribute("onmouseover", "javascript:" + JavaScript.MouseOverMethodName + "(this)");
                output.AddAttribute("onmouseout", "javascript:" + JavaScript.MouseOutMethodName + "(this)");
            }
            output.RenderBeginTag(HtmlTextWriterTag.Td);
            // The text is written as is; for numbered cells it is the index string.
            output.Write(text);
            output.RenderEndTag();
        }
        
        /// <summary>
        /// Writes the image title in its own div, HTML-encoded, with TitleStyle applied only when
        /// it has content.
        /// </summary>
        void DrawTitle(HtmlTextWriter output, Image selectedImage)
        {
            if (selectedImage == null)
                return;
            //write title
            //draw imge title
            if (!TitleStyle.IsEmpty)
                TitleStyle.AddAttributesToRender(output);
            output.RenderBeginTag(HtmlTextWriterTag.Div);
            output.Write(HttpUtility.HtmlEncode(selectedImage.Title));
            output.RenderEndTag();
        }

        /// <summary>
        /// Writes the image description in its own div, HTML-encoded, with DescriptionStyle applied
        /// only when it has content.
        /// </summary>
        void DrawDescription(HtmlTextWriter output, Image selectedImage)
        {
            if (selectedImage == null)
                return;
            //draw image description
            if (!DescriptionStyle.IsEmpty)
                DescriptionStyle.AddAttributesToRender(output);
            output.RenderBeginTag(HtmlTextWriterTag.Div);
            output.Write(HttpUtility.HtmlEncode(selectedImage.Description));
            output.RenderEndTag();
        }

        /// <summary>
        /// Builds an image and appends it with Index set to the current count, so indexes match
        /// positions when every image is added through this method, e.g. the third image added gets
        /// index 2.
        /// </summary>
        void AddImage(string name, string value, string imageUrl, string title, string description, bool selected)
        {
            Image oImage = new Image();
            oImage.Description = description;
            oImage.ImageUrl = imageUrl;
            oImage.Name = name;
            oImage.Selected = selected;
            oImage.Title = title;
            oImage.Value = value;
            oImage.Index = this.Images.Count;
            Images.Add(oImage);
        }

        /// <summary>
        /// Resolves a site URL to a physical file through the designer's IWebApplication service;
        /// any failure during the lookup returns the URL unchanged.
        /// </summary>
        string GetDesignTimeImagePath(string imageUrl)
        {
            if (DesignMode)
            {
                try
                {
                    IWebApplication webApplication = (IWebApplication)Site.GetService(typeof(IWebApplication));
                    IProjectItem projectItem = webApplication.GetProjectItemFromUrl(imageUrl);
                    return projectItem.PhysicalPath;
                }
                catch
                {
                    return imageUrl;
                }
            }
            else
                return imageUrl;
        }

        /// <summary>
        /// Turns an app-relative path into a physical one: "~/photos" becomes the application's
        /// physical root plus "photos", and any other path is taken relative to the folder of the
        /// requested page; in design mode it returns an empty string.
        /// </summary>
        string GetPhysicalFolderPath(string path)
        {
            //get physical path from relative path
            if (DesignMode) return string.Empty;
            string physicalPath = string.Empty;
            if (path.IndexOf("~\\") == 0 || path.IndexOf("~/")== 0)
            {
                physicalPath = HttpContext.Current.Request.PhysicalApplicationPath + path.Remove(0, 2);
            }
            else
            {
                physicalPath = Path.GetDirectoryName(HttpContext.Current.Request.PhysicalPath) + Path.DirectorySeparatorChar + path;
            }
            return physicalPath;
        }

        /// <summary>
        /// Chooses the image shown at design time: a placeholder using the embedded logo when the
        /// gallery is empty, otherwise the first image marked Selected, or the first image if none
        /// is marked.
        /// </summary>
        void GetSelectedImage(out Image selImage)
        {
            if (DesignMode && Images.Count == 0)
            {
                //Add some design time images.
                selImage = new Image();
                selImage.Name = "Image1";
                selImage.Value = "Image1";
                selImage.ImageUrl = Page.ClientScript.GetWebResourceUrl(this.GetType(), "ImageGallery.res.logo.jpg");
                selImage.Title = "Title";
                selImage.Description = "Description of the image will be here...";
                selImage.Selected = true;
            }
            else
            {
                selImage = Images.Count > 0 ? Images[0] : null;
                foreach (Image image in Images)
                {
                    if (image.Selected)
                    {
                        selImage = image;
                        break;
                    }
                }
            }
        }
        
        string GetImageUrl(string url)
        {
            string strImageUrl = url;
            if(url.IndexOf("~/") == 0)
            {
                string strAppPath = "http://" + HttpContext.Current.Request.Url.Authority + HttpRuntime.AppDomainAppVirtualPath + "/";
                strImageUrl = url.Replace("~/",strAppPath);
            }
            return strImageUrl;
        }

        /// <summary>
        /// Builds one CSS rule from a table item style, e.g. class "Gallery1_0" with a red fore
        /// color and center alignment gives ".Gallery1_0{color:Red;text-align:Center;}"; an empty
        /// style or one with no attributes gives an empty string.
        /// </summary>
        string GetCssClass(string cssClassName, TableItemStyle style)
        {
            if (style.IsEmpty)
                return string.Empty;
            StringBuilder strCss = new StringBuilder();
            strCss.Append("." + cssClassName);
            strCss.Append("{");
            CssStyleCollection collStyles = style.GetStyleAttributes(this);
            // Returning here skips the opening text already in the builder, so no half-built rule
            // is emitted.
            if (collStyles.Count <= 0)
                return string.Empty;
            strCss.Append(collStyles.Value);
            if (style.HorizontalAlign != HorizontalAlign.NotSet)
            {
                // Horizontal alignment is not among the collected attributes, so it is appended
                // separately, using the enum name as the CSS value.
                strCss.Append("text-align:" + style.HorizontalAlign.ToString() + ";");
            }
            strCss.Append("}");
            return strCss.ToString();
        }
        /// <summary>
        /// Converts a Color to its HTML form, e.g. a named color to its name and others to a
        /// #RRGGBB string.
        /// </summary>
        string GetHtmlColor(Color color)
        {
            return System.Drawing.ColorTranslator.ToHtml(color);
        }

        private static string EncodeJsString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\'': sb.Append("\\'"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '<': sb.Append("\\u003c"); break;
                    case '>': sb.Append("\\u003e"); break;
                    case '&': sb.Append("\\u0026"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
	}
}
