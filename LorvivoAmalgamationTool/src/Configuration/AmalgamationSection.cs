#pragma warning disable 1591

namespace Lorvivo.AmalgamationTool.Configuration {
    
    
    /// <summary>
    /// AmalgamationSection Configuration Section.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
    public class AmalgamationSection : global::System.Configuration.ConfigurationSection {
        
        #region Constants and Fields
        
        /// <summary>
        /// The name of this section in the app.config.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string AmalgamationSectionSectionName = "Amalgamation";
        
        /// <summary>
        /// The fully qualified path of the section in the app.config.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string AmalgamationSectionSectionPath = "Amalgamation";
        
        /// <summary>
        /// The SectionInformation.Name property on the ConfigurationSection base class.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string XmlnsPropertyName = "xmlns";
        
        /// <summary>
        /// Identifies the &quot;Name&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string NamePropertyName = "Name";
        
        /// <summary>
        /// Identifies the &quot;Schemas&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string SchemasPropertyName = "Schemas";
        
        /// <summary>
        /// Identifies the &quot;Strategies&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string StrategiesPropertyName = "Strategies";
        #endregion
        
        #region Properties
        
        /// <summary>
        /// Gets the <see cref="AmalgamationSection"/>.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public static AmalgamationSection Instance {
            get {
                return ((AmalgamationSection)(global::System.Configuration.ConfigurationManager.GetSection("Amalgamation")));
            }
        }
        
        /// <summary>
        /// Gets the &quot;xmlns&quot; property.
        /// </summary>
        /// <remarks>
        /// This property is used to map the section's XML namespace, it will only be definedwhen using an XSD schema.
        /// </remarks>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.Configuration.ConfigurationPropertyAttribute("xmlns", IsRequired=false, IsKey=false, IsDefaultCollection=false)]
        public string Xmlns {
            get {
                return ((string)(this[XmlnsPropertyName]));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets an <see cref="System.Boolean"/> value indicating whether the section is read-only.</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public override bool IsReadOnly() {
            return false;
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("The Name.")]
        [global::System.Configuration.ConfigurationPropertyAttribute("Name", IsRequired=false, IsKey=false, IsDefaultCollection=false)]
        public virtual string Name {
            get {
                return ((string)(this[NamePropertyName]));
            }
            set {
                this[NamePropertyName] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Schemas.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("Optional Schemas, if schemas are present then input and output files will be validated a" +
            "gainst them")]
        [global::System.Configuration.ConfigurationPropertyAttribute("Schemas", IsRequired=false, IsKey=false, IsDefaultCollection=false)]
        public virtual Lorvivo.AmalgamationTool.Configuration.SchemaCollection Schemas {
            get {
                return ((Lorvivo.AmalgamationTool.Configuration.SchemaCollection)(this[SchemasPropertyName]));
            }
            set {
                this[SchemasPropertyName] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Strategies.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("A set of strategies that define the identity and equality strategies for elements in the" +
            " input files")]
        [global::System.Configuration.ConfigurationPropertyAttribute("Strategies", IsRequired=false, IsKey=false, IsDefaultCollection=false)]
        public virtual Lorvivo.AmalgamationTool.Configuration.StrategyCollection Strategies {
            get {
                return ((Lorvivo.AmalgamationTool.Configuration.StrategyCollection)(this[StrategiesPropertyName]));
            }
            set {
                this[StrategiesPropertyName] = value;
            }
        }
        #endregion
    }
    #region SchemaCollection
    
    /// <summary>
    /// Defines the &quot;SchemaLocation&quot; configuration element collection.
    /// </summary>
    [global::System.Configuration.ConfigurationCollection(typeof(global::Lorvivo.AmalgamationTool.Configuration.SchemaLocation), CollectionType=global::System.Configuration.ConfigurationElementCollectionType.BasicMapAlternate, AddItemName="SchemaLocation")]
    public class SchemaCollection : global::System.Configuration.ConfigurationElementCollection {
        
        #region Constants and Fields
        
        /// <summary>
        /// Identifies the &quot;SchemaLocation&quot; member property for this configuration element.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string SchemaLocationPropertyName = "SchemaLocation";
        #endregion
        
        #region Properties

        /// <summary>
        /// Gets the type of the <see cref="T:System.Configuration.ConfigurationElementCollection" />. </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public override global::System.Configuration.ConfigurationElementCollectionType CollectionType {
            get {
                return global::System.Configuration.ConfigurationElementCollectionType.BasicMapAlternate;
            }
        }

        /// <summary>
        /// Gets the name used to identify the SchemaLocation elements in the config file.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        protected override string ElementName {
            get {
                return SchemaLocationPropertyName;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Indicates whether this is the SchemaLocation element.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <returns>True if the element name is SchemaLocation</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        protected override bool IsElementName(string elementName) {
            return (elementName == SchemaLocationPropertyName);
        }

        /// <summary>
        /// Gets the key based on the &quot;UpdateUri&quot; of the <see cref="T:Lorvivo.AmalgamationTool.Configuration.SchemaLocation"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The key value for the element.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        protected override object GetElementKey(System.Configuration.ConfigurationElement element) {
            return ((Lorvivo.AmalgamationTool.Configuration.SchemaLocation)(element)).UpdateUri;
        }
        
        /// <summary>
        /// Returns a new <see cref="T:Lorvivo.AmalgamationTool.Configuration.SchemaLocation">ConfigurationElement</see> instance.
        /// </summary>
        /// <returns>The new <see cref="T:Lorvivo.AmalgamationTool.Configuration.SchemaLocation">ConfigurationElement</see> instance.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        protected override global::System.Configuration.ConfigurationElement CreateNewElement() {
            return new Lorvivo.AmalgamationTool.Configuration.SchemaLocation();
        }
        #endregion

        #region Indexer
        
        /// <summary>
        /// Gets the <see cref="T:SchemaLocation"/> at the specified index.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public Lorvivo.AmalgamationTool.Configuration.SchemaLocation this[int index] {
            get {
                return ((Lorvivo.AmalgamationTool.Configuration.SchemaLocation)(base.BaseGet(index)));
            }
        }
        
        /// <summary>
        /// Gets the <see cref="T:SchemaLocation"/> using the specified UpdateUri.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public Lorvivo.AmalgamationTool.Configuration.SchemaLocation this[object UpdateUri] {
            get {
                return ((Lorvivo.AmalgamationTool.Configuration.SchemaLocation)(base.BaseGet(UpdateUri)));
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Adds a <see cref="Lorvivo.AmalgamationTool.Configuration.SchemaLocation"/> into the <see cref="SchemaCollection"/>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public void Add(global::Lorvivo.AmalgamationTool.Configuration.SchemaLocation SchemaLocation) {
            base.BaseAdd(((global::System.Configuration.ConfigurationElement)(SchemaLocation)));
        }
        
        /// <summary>
        /// Removes a <see cref="Lorvivo.AmalgamationTool.Configuration.SchemaLocation"/> from the <see cref="SchemaCollection"/>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public void Remove(global::Lorvivo.AmalgamationTool.Configuration.SchemaLocation SchemaLocation) {
            this.BaseRemove(this.GetElementKey(((global::System.Configuration.ConfigurationElement)(SchemaLocation))));
        }
        
        /// <summary>
        /// Retrieves a <see cref="Lorvivo.AmalgamationTool.Configuration.SchemaLocation"/> from the <see cref="SchemaCollection" /> at the specified index.
        /// </summary> 
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public global::Lorvivo.AmalgamationTool.Configuration.SchemaLocation GetItemAt(int index) {
            return (global::Lorvivo.AmalgamationTool.Configuration.SchemaLocation)BaseGet(index);
        }
        
        /// <summary>
        /// Retrieves a <see cref="Lorvivo.AmalgamationTool.Configuration.SchemaLocation"/> from the <see cref="SchemaCollection" /> with the specified UpdateUri.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public global::Lorvivo.AmalgamationTool.Configuration.SchemaLocation GetItemByKey(string UpdateUri) {
            return (global::Lorvivo.AmalgamationTool.Configuration.SchemaLocation)BaseGet(UpdateUri);
        }
        /// <summary>
        /// Gets an <see cref="System.Boolean"/> value indicating whether the collection is read-only.</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public override bool IsReadOnly() {
            return false;
        }
        #endregion
    }
    #endregion
    #region SchemaLocation

    /// <summary>
    /// Defines &quot;SchemaLocation&quot; configuration element.
    /// </summary>
    public class SchemaLocation : global::System.Configuration.ConfigurationElement {
        
        #region Constants and Fields
        
        /// <summary>
        /// Identifies the &quot;UpdateUri&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string UpdateUriPropertyName = "UpdateUri";
        #endregion
        #region Methods
        /// <summary>
        /// Gets an <see cref="System.Boolean"/> value indicating whether the element is read-only.</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public override bool IsReadOnly() {
            return false;
        }

        /// <summary>
        /// Gets or sets the UpdateUri.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("The uri from where the schema can be downloaded")]
        [global::System.Configuration.ConfigurationPropertyAttribute("UpdateUri", IsRequired=true, IsKey=true, IsDefaultCollection=false)]
        public virtual string UpdateUri {
            get {
                return ((string)(this[UpdateUriPropertyName]));
            }
            set {
                this[UpdateUriPropertyName] = value;
            }
        }
        #endregion
    }
    #endregion
    #region Item

    /// <summary>
    /// Defines &quot;Item&quot; configuration element.
    /// </summary>
    public class Item : global::System.Configuration.ConfigurationElement {
        
        #region Constants and Fields
        
        /// <summary>
        /// Identifies the &quot;XPath&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string XPathPropertyName = "XPath";
        
        /// <summary>
        /// Identifies the &quot;Identity&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string IdentityPropertyName = "Identity";
        
        /// <summary>
        /// Identifies the &quot;Equality&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string EqualityPropertyName = "Equality";
        #endregion
        #region Methods
        /// <summary>
        /// Gets an <see cref="System.Boolean"/> value indicating whether the element is read-only.</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public override bool IsReadOnly() {
            return false;
        }
        
        /// <summary>
        /// Gets or sets the XPath.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("The simplified xpath that defines the element to which the identity and equality strateg" +
            "ies apply")]
        [global::System.Configuration.ConfigurationPropertyAttribute("XPath", IsRequired=true, IsKey=true, IsDefaultCollection=false)]
        public virtual string XPath {
            get {
                return ((string)(this[XPathPropertyName]));
            }
            set {
                this[XPathPropertyName] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Identity.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("The identity strategy for the element")]
        [global::System.Configuration.ConfigurationPropertyAttribute("Identity", IsRequired=false, IsKey=false, IsDefaultCollection=false)]
        public virtual Lorvivo.AmalgamationTool.Configuration.Identity Identity {
            get {
                return ((Lorvivo.AmalgamationTool.Configuration.Identity)(this[IdentityPropertyName]));
            }
            set {
                this[IdentityPropertyName] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Equality.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("The equality strategy for the element")]
        [global::System.Configuration.ConfigurationPropertyAttribute("Equality", IsRequired=false, IsKey=false, IsDefaultCollection=false)]
        public virtual Lorvivo.AmalgamationTool.Configuration.Equality Equality {
            get {
                return ((Lorvivo.AmalgamationTool.Configuration.Equality)(this[EqualityPropertyName]));
            }
            set {
                this[EqualityPropertyName] = value;
            }
        }
        #endregion
    }
    #endregion

    #region ItemCollection
    
    /// <summary>
    /// Defines the &quot;Item&quot; configuration element collection.
    /// </summary>
    [global::System.Configuration.ConfigurationCollection(typeof(global::Lorvivo.AmalgamationTool.Configuration.Item), CollectionType=global::System.Configuration.ConfigurationElementCollectionType.BasicMapAlternate, AddItemName="Item")]
    public class StrategyCollection : global::System.Configuration.ConfigurationElementCollection {
        
        #region Constants and Fields
        
        /// <summary>
        /// Identifies the &quot;Item&quot; member property for this configuration element.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string ItemPropertyName = "Item";
        #endregion
        
        #region Properties

        /// <summary>
        /// Gets the type of the <see cref="T:System.Configuration.ConfigurationElementCollection" />. </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public override global::System.Configuration.ConfigurationElementCollectionType CollectionType {
            get {
                return global::System.Configuration.ConfigurationElementCollectionType.BasicMapAlternate;
            }
        }

        /// <summary>
        /// Gets the name used to identify the Item elements in the config file.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        protected override string ElementName {
            get {
                return ItemPropertyName;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Indicates whether this is the Item element.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <returns>True if the element name is Item</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        protected override bool IsElementName(string elementName) {
            return (elementName == ItemPropertyName);
        }

        /// <summary>
        /// Gets the key based on the &quot;XPath&quot; of the <see cref="T:Lorvivo.AmalgamationTool.Configuration.Item"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The key value for the element.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        protected override object GetElementKey(System.Configuration.ConfigurationElement element) {
            return ((Lorvivo.AmalgamationTool.Configuration.Item)(element)).XPath;
        }
        
        /// <summary>
        /// Returns a new <see cref="T:Lorvivo.AmalgamationTool.Configuration.Item">ConfigurationElement</see> instance.
        /// </summary>
        /// <returns>The new <see cref="T:Lorvivo.AmalgamationTool.Configuration.Item">ConfigurationElement</see> instance.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        protected override global::System.Configuration.ConfigurationElement CreateNewElement() {
            return new Lorvivo.AmalgamationTool.Configuration.Item();
        }
        #endregion
        #region Methods
        
        /// <summary>
        /// Retrieves a <see cref="Lorvivo.AmalgamationTool.Configuration.Item"/> from the <see cref="StrategyCollection" /> at the specified index.
        /// </summary> 
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public global::Lorvivo.AmalgamationTool.Configuration.Item GetItemAt(int index) {
            return (global::Lorvivo.AmalgamationTool.Configuration.Item)BaseGet(index);
        }
        
        /// <summary>
        /// Retrieves a <see cref="Lorvivo.AmalgamationTool.Configuration.Item"/> from the <see cref="StrategyCollection" /> with the specified XPath.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public global::Lorvivo.AmalgamationTool.Configuration.Item GetItemByKey(string XPath) {
            return (global::Lorvivo.AmalgamationTool.Configuration.Item)BaseGet(XPath);
        }
        /// <summary>
        /// Gets an <see cref="System.Boolean"/> value indicating whether the collection is read-only.</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public override bool IsReadOnly() {
            return false;
        }
        #endregion
    }
    #endregion
    #region Identity

    /// <summary>
    /// Defines &quot;Identity&quot; configuration element.
    /// </summary>
    public class Identity : global::System.Configuration.ConfigurationElement {
        
        #region Constants and Fields
        
        /// <summary>
        /// Identifies the &quot;Values&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string ValuesPropertyName = "Values";
        
        /// <summary>
        /// Identifies the &quot;TypeName&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string TypeNamePropertyName = "TypeName";
        #endregion
        #region Methods
        /// <summary>
        /// Gets an <see cref="System.Boolean"/> value indicating whether the element is read-only.</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public override bool IsReadOnly() {
            return false;
        }

        /// <summary>
        /// Gets or sets the Values.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("The Values.")]
        [global::System.ComponentModel.TypeConverterAttribute(typeof(global::System.Configuration.CommaDelimitedStringCollectionConverter))]
        [global::System.Configuration.ConfigurationPropertyAttribute("Values", IsRequired=false, IsKey=false, IsDefaultCollection=false)]
        public virtual global::System.Configuration.CommaDelimitedStringCollection Values {
            get {
                return ((global::System.Configuration.CommaDelimitedStringCollection)(this[ValuesPropertyName]));
            }
            set {
                this[ValuesPropertyName] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the TypeName.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("The TypeName.")]
        [global::System.Configuration.ConfigurationPropertyAttribute("TypeName", IsRequired=false, IsKey=false, IsDefaultCollection=false)]
        public virtual string TypeName {
            get {
                return ((string)(this[TypeNamePropertyName]));
            }
            set {
                this[TypeNamePropertyName] = value;
            }
        }
        #endregion
    }
    #endregion
    #region Equality

    /// <summary>
    /// Defines &quot;Equality&quot; configuration element.
    /// </summary>
    public class Equality : global::System.Configuration.ConfigurationElement {
        
        #region Constants and Fields
        
        /// <summary>
        /// Identifies the &quot;TypeName&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string TypeNamePropertyName = "TypeName";
        
        /// <summary>
        /// Identifies the &quot;IgnoreCase&quot; configuration property.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        internal const string IgnoreCasePropertyName = "IgnoreCase";
        #endregion
        #region Methods
        /// <summary>
        /// Gets an <see cref="System.Boolean"/> value indicating whether the element is read-only.</summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        public override bool IsReadOnly() {
            return false;
        }

        /// <summary>
        /// Gets or sets the TypeName.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("The TypeName.")]
        [global::System.Configuration.ConfigurationPropertyAttribute("TypeName", IsRequired=false, IsKey=false, IsDefaultCollection=false)]
        public virtual string TypeName {
            get {
                return ((string)(this[TypeNamePropertyName]));
            }
            set {
                this[TypeNamePropertyName] = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the IgnoreCase.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("ConfigurationSectionDesigner.CsdFileGenerator", "2.0.1.7")]
        [global::System.ComponentModel.Description("The IgnoreCase.")]
        [global::System.Configuration.ConfigurationPropertyAttribute("IgnoreCase", IsRequired=false, IsKey=false, IsDefaultCollection=false, DefaultValue=false)]
        public virtual bool IgnoreCase {
            get {
                return ((bool)(this[IgnoreCasePropertyName]));
            }
            set {
                this[IgnoreCasePropertyName] = value;
            }
        }
        #endregion
    }
    #endregion
}
#pragma warning restore 1591
