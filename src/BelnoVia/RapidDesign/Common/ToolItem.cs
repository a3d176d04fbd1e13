using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;

namespace BelnoVia.RapidDesign.Common
{
    #region ToolItem

    /// <summary>
    /// Serialized to XML: the image travels as a byte attribute, while the assembly and class names
    /// allow the icon to be rebuilt when no image is stored.
    /// </summary>
    [Serializable]
    public class ToolItem
    {
        // Fields
        private Image image;
       
        // Methods
        public ToolItem()
        {
        }
        
        // Properties
        public string Name { get; set; }
        public string TabName { get; set; }
        public string TabUID { get; set; }
        public string ProjectName { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public Image Image {
            get {
                // The icon is resolved lazily on first read and cached; if GetIcon returns null,
                // the lookup is repeated on every read.
                if (image == null) {
                    image = GetIcon();
                }
                return image;
            }
            set {
                image = value;
            }
        }
        /// <summary>
        /// Reading this property forces Image, so serialization may trigger the assembly load in
        /// GetIcon.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Image")]
        public byte[] ImageBytes {
            get {
                // An item with no icon writes no attribute; the converter has no bytes for null.
                if (Image == null) {
                    return null;
                }
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(Bitmap));
                return (byte[]) converter.ConvertTo(Image, typeof(byte[]));
            }
            set {
                // An empty attribute is an item without a stored image: its icon is resolved on
                // first read.
                if (value.Length == 0) {
                    return;
                }
                // The image is a copy, because GDI+ needs a bitmap's stream to stay open for the
                // bitmap's lifetime and the stream is disposed right after.
                System.IO.MemoryStream stream = new System.IO.MemoryStream(value);
                try
                {
                    using (Bitmap read = new Bitmap(stream))
                    {
                        this.Image = new Bitmap(read);
                    }
                }
                finally
                {
                    stream.Dispose();
                }
            }
        }
        public string ClassFullName { get; set; }
        public string AssemblyFullName { get; set; }
        public string AssemblyPath { get; set; }

        #region GetIcon
        /// <summary>
        /// Resolves the toolbox icon from the type named by ClassFullName, trying AssemblyPath
        /// first, then AssemblyFullName, then Type.GetType. Returns null when the type cannot be
        /// found or has no usable bitmap.
        /// </summary>
        public Image GetIcon()
        {
            Image icon = null;
            Type type = null;
            if (string.IsNullOrEmpty(ClassFullName) == false)
            {
                Assembly asm = null;
                if (AssemblyPath != null)
                {
                    // A reflection-only load: the type can be inspected for its attribute but not
                    // instantiated.
                    asm = Assembly.ReflectionOnlyLoadFrom(AssemblyPath);
                }
                else if (!string.IsNullOrEmpty(AssemblyFullName))
                {
                    asm = Assembly.LoadWithPartialName(AssemblyFullName);
                }
                    
                if (asm != null)
                {
                    type = asm.GetType(ClassFullName);
                }
                else
                {
                    type = Type.GetType(ClassFullName);
                }
            }
            if (type != null)
            {
                // Any failure reading the bitmap attribute is swallowed, so a missing icon yields
                // null rather than an exception.
                try
                {
                    ToolboxBitmapAttribute attribute = new ToolboxBitmapAttribute(type);
                    icon = attribute.GetImage(type);
                }
                catch
                {
                }
            }
            return icon;
        }
        #endregion GetIcon
    }
    #endregion ToolItem

    #region ToolItemSet
    /// <summary>
    /// The tool item set
    /// </summary>
    public class ToolItemSet
    {
        /// <summary>
        /// The default toolset
        /// </summary>
        public static readonly ToolItemSet Default = new ToolItemSet { Name = RDResource.T_Default, Key = null };

        /// <summary>
        /// The "add new" toolset
        /// </summary>
        public static readonly ToolItemSet AddNew = new ToolItemSet { Name = RDResource.T_AddNew, Key = null };

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the key to activate
        /// </summary>
        public System.Windows.Forms.Keys? Key { get; set; }
    }
    #endregion ToolItemSet
}
