/*
 * Merges two XML files into one by walking both trees in step. Child names found under both
 * current parents are paired by a configurable identity and merged recursively, while names or
 * elements found on only one side are copied through whole. Two AmalgamatorStack fields track the
 * current element in A and B: AmalgamateElements always works on the top of both, and
 * AmalgamateElementsByName pushes each matched pair before recursing and pops it after. Attribute,
 * value and child mismatches are reported to the error handler rather than stopping the merge, and
 * A's attributes and values are the ones written. When a schema set is given it is applied to both
 * inputs and to the written output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Lorvivo.AmalgamationTool.ExtensionMethods;
using Lorvivo.AmalgamationTool.Exceptions;
using Lorvivo.AmalgamationTool.Misc;
using Lorvivo.AmalgamationTool.Errors;
using Lorvivo.AmalgamationTool.Framework.Services;
using Lorvivo.AmalgamationTool.Sets;

namespace Lorvivo.AmalgamationTool
{
    public class Amalgamator
    {
        /// <summary>
        /// The four services are looked up once per instance and each may be null; every use checks
        /// for null, so a missing service means default comparisons, no identities, or silence.
        /// </summary>
        private readonly IElementIdentityStrategyProvider _elementIdentityStrategyProvider = ServiceLocator.Instance.GetService<IElementIdentityStrategyProvider>();
        private readonly IElementEqualityStrategyProvider _elementEqualityStrategyProvider = ServiceLocator.Instance.GetService<IElementEqualityStrategyProvider>();
        private readonly IAmalgamationErrorHandler _errorHandler = ServiceLocator.Instance.GetService<IAmalgamationErrorHandler>();
        private readonly IUserNotify _userNotify = ServiceLocator.Instance.GetService<IUserNotify>();
        /// <summary>
        /// Both stacks are recreated at the start of each Amalgamate call and hold per-run state,
        /// so two runs on one instance at the same time would share them.
        /// </summary>
        private AmalgamatorStack _amalgamatorStackA;
        private AmalgamatorStack _amalgamatorStackB;

        /// <summary>
        /// Writes the merged document to pathOut with indentation, then, if a schema set is given,
        /// reads the output back once through a validating reader.
        /// </summary>
        public void AmalgamateFiles(string pathA, string pathB, string pathOut, XmlSchemaSet schemaSet = null)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Document,
                Indent = true
            };

            // The using block disposes the writer, which flushes and closes pathOut before the
            // validation pass below opens it for reading.
            using (XmlWriter writer = XmlWriter.Create(pathOut, writerSettings))
            {
                AmalgamateFiles(pathA, pathB, writer, schemaSet);
            }

            if (schemaSet != null)
            {
                // Reading to the end is the whole check: the first validation event makes
                // ValidationEventHandler throw FatalAmalgamationException, and the invalid output
                // file stays on disk.
                using (XmlReader reader = InitialiseReader(pathOut, schemaSet))
                {
#pragma warning disable S1854
                    while (reader.Read())
                    {
                    }
#pragma warning restore S1854
                }
            }
        }

        /// <summary>
        /// Both inputs are opened with the same schema set, and a missing input surfaces as
        /// FatalAmalgamationException naming the file. This overload does not close the writer; the
        /// caller must.
        /// </summary>
        public void AmalgamateFiles(string pathA, string pathB, XmlWriter writer, XmlSchemaSet schemaSet = null)
        {
            try
            {
                using (XmlReader readerA = InitialiseReader(pathA, schemaSet), readerB = InitialiseReader(pathB, schemaSet))
                {
                    Amalgamate(readerA, readerB, writer);
                }
            }
            catch (System.IO.FileNotFoundException fnfex)
            {
                throw new FatalAmalgamationException($"Could not open the file:{fnfex.FileName}", fnfex);
            }
        }

        /// <summary>
        /// Loads both inputs fully into memory, descends to the configured starting element, merges
        /// from there, and then closes any wrapper elements that were opened above it.
        /// </summary>
        private void Amalgamate(XmlReader readerA, XmlReader readerB, XmlWriter writer)
        {
            writer.WriteStartDocument();

            _amalgamatorStackA = new AmalgamatorStack();
            _amalgamatorStackB = new AmalgamatorStack();

            try
            {
                XElement elementA, elementB;

                try
                {
                    XDocument aDocument;
                    try
                    {
                        // SetLineInfo keeps source line positions on the loaded elements for error
                        // reports. A schema problem during loading raises
                        // FatalAmalgamationException from ValidationEventHandler, which is not an
                        // XmlException, so it passes these catch blocks unchanged.
                        aDocument = XDocument.Load(readerA, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
                    }
                    catch (XmlException xex)
                    {
                        AddError(new XmlError(xex));
                        throw new FatalAmalgamationException($"There was an error reading {readerA.BaseURI}:{xex.Message}", xex);
                    }

                    XDocument bDocument;
                    try
                    {
                        bDocument = XDocument.Load(readerB, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
                    }
                    catch (XmlException xex)
                    {
                        AddError(new XmlError(xex));
                        throw new FatalAmalgamationException($"There was an error reading {readerB.BaseURI}:{xex.Message}", xex);
                    }

                    elementA = aDocument.Root;
                    elementB = bDocument.Root;

                    // With a Root name configured, both documents are walked down through
                    // single-child wrappers until they reach an element whose full name equals it,
                    // with namespaced names in "{namespace}local" form. Without a Root name the
                    // merge starts at the roots.
                    string startsWith = _elementIdentityStrategyProvider?.Root;
                    if (startsWith != null)
                    {
                        // Each A wrapper is pushed and its start tag written, so the output keeps
                        // A's outer structure. For example, Envelope > Body > Data with Root
                        // "Data" writes the Envelope and Body start tags and leaves two entries on
                        // stack A.
                        while (elementA.Name.ToString() != startsWith)
                        {
                            _amalgamatorStackA.Push(elementA);
                            EmitStartElementAndAttributes(_amalgamatorStackA.Peek().Element, writer);
                            // A wrapper with zero children or several child elements ends the
                            // search with a fatal error, because there is no single path to
                            // follow.
                            if (elementA.Elements().Count() != 1)
                            {
                                throw new FatalAmalgamationException($"Could not find starting element '{startsWith}' in A");
                            }
                            elementA = elementA.Elements().First();
                        }

                        // B's wrappers are pushed but never written; only A's outer structure
                        // reaches the output.
                        while (elementB.Name.ToString() != startsWith)
                        {
                            _amalgamatorStackB.Push(elementB);
                            if (elementB.Elements().Count() != 1)
                            {
                                throw new FatalAmalgamationException($"Could not find starting element '{startsWith}' in B");
                            }
                            elementB = elementB.Elements().First();
                        }
                    }
                }
                catch (XmlException xex)
                {
                    AddError(new XmlError(xex));
                    throw new FatalAmalgamationException($"There was an error reading {readerA.BaseURI}:{xex.Message}", xex);
                }

                // The starting elements go on top of the stacks because AmalgamateElements reads
                // its pair from the stack tops.
                _amalgamatorStackA.Push(elementA);
                _amalgamatorStackB.Push(elementB);

                AmalgamateElements(writer);

                _amalgamatorStackA.Pop();
                _amalgamatorStackB.Pop();

                // What remains on stack A are the wrappers opened during the descent. One end tag
                // is written for each, innermost first.
                while (_amalgamatorStackA.Count > 0)
                {
                    _amalgamatorStackA.Pop();
                    writer.WriteEndElement();
                }
            }
            catch (Exception)
            {
                throw;
            }

            writer.WriteEndDocument();
        }

        /// <summary>
        /// Merges the pair on top of the two stacks and writes it: A's start tag and attributes,
        /// then the children in the order PreOrderElementsInContainer gives, then the value, then
        /// the end tag.
        /// </summary>
        private void AmalgamateElements(XmlWriter writer)
        {
            XElement elementA = _amalgamatorStackA.Peek().Element;
            XElement elementB = _amalgamatorStackB.Peek().Element;

            IElementEqualityStrategy equalityStrategy = GetEquality(elementA);
            // Unequal attributes only add an error; A's attributes are still the ones written.
            if (!equalityStrategy.CompareAttributes(elementA.Attributes(), elementB.Attributes()))
            {
                AddError(new EqualityError(elementA, elementB, string.Format("Element attributes are not equal")));
            }

            EmitStartElementAndAttributes(elementA, writer);

            // A null Container marks a name present under both parents, which is merged element by
            // element. Otherwise every child of that name is copied whole from the one side that
            // has it.
            foreach (QualifiedElement child in PreOrderElementsInContainer(elementA, elementB))
            {
                if (child.Container == null)
                {
                    AmalgamateElementsByName(child.Name, writer);
                }
                else if (child.Container == elementA)
                {
                    foreach (XElement element in elementA.GetElementsByName(child.Name))
                    {
                        Emit(element, writer);
                    }
                }
                else if (child.Container == elementB)
                {
                    foreach (XElement element in elementB.GetElementsByName(child.Name))
                    {
                        Emit(element, writer);
                    }
                }
            }

            // The result is not checked: differing children add an error, but the output already
            // written stands.
            CompareElements(elementA, elementB);

            string valueA = elementA.GetImmediateValue();
            string valueB = elementB.GetImmediateValue();

            // When the values differ, the element is written with no text at all. When they are
            // equal, A's value is written only if it is non-empty, and always after all child
            // elements.
            if (!equalityStrategy.CompareValues(valueA, valueB))
            {
                AddError(new EqualityError(elementA, elementB, $"Element values ('{valueA}' and '{valueB}') are not equal"));
            }
            else if (!string.IsNullOrEmpty(elementA.GetImmediateValue()))
            {
                writer.WriteString(elementA.GetImmediateValue());
            }

            EmitEndElement(elementA.Name.LocalName, writer);
        }

        /// <summary>
        /// Splits the children with this name under the current A and B elements into A-only items,
        /// B-only items and matched pairs by identity. It writes the unmatched ones as they are and
        /// recurses into each pair.
        /// </summary>
        private void AmalgamateElementsByName(string name, XmlWriter writer)
        {
            int inA = 0;
            int inB = 0;
            int inBoth = 0;

            XElement containerA = _amalgamatorStackA.Peek().Element;
            XElement containerB = _amalgamatorStackB.Peek().Element;

            List<XElement> setA = containerA.GetElementsByName(name);
            List<XElement> setB = containerB.GetElementsByName(name);

            // With no identity strategy for the path, GetIdentity returns null on both sides and
            // null equals null, so elements pair purely by position. For example, three A items
            // and two B items give two merged pairs and one A-only item.
            var venn = new Vennomatic<XElement>(setA, setB, (a, b) =>
            {
                return Equals(GetIdentity(a), GetIdentity(b));
            });

            try
            {
                venn.Initialise();
            }
            catch (AmalgamationException)
            {
                throw;
            }

            // Within one name, the output order is A-only items, then B-only items, then merged
            // pairs, so it can differ from the order in either input.
            foreach (var item in venn.ANotB)
            {
                inA++;
                Emit(item, writer);
            }

            foreach (var item in venn.BNotA)
            {
                inB++;
                Emit(item, writer);
            }

            foreach (var item in venn.AAndB)
            {
                inBoth++;
                // Pushing the pair makes it the top for the recursive AmalgamateElements call, and
                // the pops afterwards restore this call's containers.
                _amalgamatorStackA.Push(item.A);
                _amalgamatorStackB.Push(item.B);
                AmalgamateElements(writer);
                _amalgamatorStackA.Pop();
                _amalgamatorStackB.Pop();
            }

            // A summary is sent only for names with more than five elements in total. For example,
            // 4 A-only, 1 B-only and 1 pair gives 6 and is reported.
            if (inA + inB + inBoth > 5)
            {
                NotifyUser($"{name:15}: A∩B'={inA}; B∩A'={inB}; B∩A={inBoth}; ");
            }
        }
        
        /// <summary>
        /// When no strategy (or no provider) is registered for the element's path, the default
        /// comparison is used.
        /// </summary>
        private IElementEqualityStrategy GetEquality(XElement element)
        {
            IElementEqualityStrategy strategy = _elementEqualityStrategyProvider?.GetEqualityStrategy(element.GetXPath());
            if (strategy == null)
            {
                strategy = new DefaultElementEqualityStrategy();
            }
            return strategy;
        }

        /// <summary>
        /// The element is written in its own namespace, so a copied namespace declaration agrees
        /// with it. Attributes keep their namespace.
        /// </summary>
        private void EmitStartElementAndAttributes(XElement element, XmlWriter writer)
        {
            // Writes only the start tag and attributes; the caller must write the matching end
            // element later, as AmalgamateElements and the wrapper unwinding in Amalgamate do.
            writer.WriteStartElement(element.Name.LocalName, element.Name.NamespaceName);

            foreach (XAttribute attribute in element.Attributes())
            {
                writer.WriteAttributeString(attribute.Name.LocalName, attribute.Name.NamespaceName, attribute.Value);
            }
        }

        private void EmitEndElement(string name, XmlWriter writer)
        {
            writer.WriteEndElement();
        }

        private void Emit(XElement element, XmlWriter writer)
        {
            // WriteTo copies the element with its whole subtree, attributes and text as they were
            // loaded.
            element.WriteTo(writer);
        }

        /// <summary>
        /// Asks the path's equality strategy whether the two elements have the same children and
        /// records an error if not. Unlike GetEquality, it skips the check entirely when there is
        /// no equality provider.
        /// </summary>
        private bool CompareElements(XContainer containerA, XContainer containerB)
        {
            if (containerA is XElement elementA &&
                containerB is XElement elementB &&
                _elementEqualityStrategyProvider != null)
            {
                IElementEqualityStrategy comparator = _elementEqualityStrategyProvider.GetEqualityStrategy(elementA.GetXPath());
                if (comparator == null)
                {
                    comparator = new DefaultElementEqualityStrategy();
                }

                if (!comparator.CompareChildren(elementA, elementB))
                {
                    AddError(new EqualityError(elementA, elementB, string.Format("Elements have different members")));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the element's path by prefixing each ancestor's name and a '/'. For example, root
        /// Data, child Items and element Item give "Data/Items/Item", and that path is used to ask
        /// the identity provider for a strategy.
        /// </summary>
        private IElementIdentity GetIdentity(XElement element)
        {
            string fullXPath = element.Name.ToString();
            var elementWithParent = element.Parent;

            while (elementWithParent != null)
            {
                fullXPath = elementWithParent.Name + "/" + fullXPath;
                elementWithParent = elementWithParent.Parent;
            }

            IElementIdentityStrategy strategy = _elementIdentityStrategyProvider?.GetIdentityStrategy(fullXPath);
            if (strategy != null)
            {
                return strategy.CreateIdentity(element);
            }

            // A null identity compares equal to any other null identity, which is why unconfigured
            // elements pair by position in AmalgamateElementsByName.
            return null;
        }

        private XmlReader InitialiseReader(string xmlPath, XmlSchemaSet schemaSet)
        {
            // IgnoreWhitespace drops whitespace-only text from the inputs, so the layout of the
            // output comes only from the indenting writer.
            XmlReaderSettings readerSettings = new XmlReaderSettings
            {
                IgnoreWhitespace = true,
            };

            if (schemaSet != null)
            {
                readerSettings.Schemas = schemaSet;
                readerSettings.ValidationType = ValidationType.Schema;
                // The handler is attached only when validating, and then every validation event
                // reaches ValidationEventHandler, warnings included.
                readerSettings.ValidationEventHandler += ValidationEventHandler;
            }

            return XmlReader.Create(xmlPath, readerSettings);
        }

        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // The error is recorded before throwing, so the error handler holds it even though the
            // exception ends the run at the first event.
            AddError(new SchemaValidationError(e.Exception));
            throw new FatalAmalgamationException("Input file is not valid according to schema", e.Exception);
        }

        /// <summary>
        /// Merges the ordered child-name lists of the two containers into one sequence, tagging
        /// each name as shared (null container) or as belonging to A or B alone. For example, with
        /// A names [x, y, z] and B names [y, x, w], x is in both but out of step, so x is shared,
        /// B's x is removed and a SequenceWarning is recorded. Then y matches y, z is A-only and w
        /// is B-only.
        /// </summary>
        private List<QualifiedElement> PreOrderElementsInContainer(XContainer containerA, XContainer containerB)
        {
            List<QualifiedElement> result = new List<QualifiedElement>();
            List<string> namesA = containerA.GetUniqueNames();
            List<string> namesB = containerB.GetUniqueNames();

            int a = 0;
            int b = 0;

            while (a < namesA.Count && b < namesB.Count)
            {
                string nameA = namesA[a];
                string nameB = namesB[b];

                int indexOfNameAInB = IndexOf(nameA, namesB, b);
                int indexOfNameBInA = IndexOf(nameB, namesA, a);

                // The branch order matters: an A name missing from the rest of B is taken before B
                // is examined, so when both sides have a one-sided name, A's comes first.
                if (indexOfNameAInB == -1)
                {
                    // A has an element not found in the rest of B
                    result.Add(new QualifiedElement(containerA, nameA));
                    a++;
                    continue;
                }
                else if (indexOfNameBInA == -1)
                {
                    // B has an element not found in the rest of A
                    result.Add(new QualifiedElement(containerB, nameB));
                    b++;
                    continue;
                }
                else if (indexOfNameAInB == b && indexOfNameBInA == a)
                {
                    // They're both where we expect
                    result.Add(new QualifiedElement(null, nameA));
                    a++;
                    b++;
                    continue;
                }
                else
                {
                    // They're both in the remaing set, but out of sequence.
                    // Add A's name and move a along one, and remove the 
                    // item from B
                    result.Add(new QualifiedElement(null, nameA));
                    a++;
                    namesB.RemoveAt(indexOfNameAInB);
                    if (_errorHandler != null)
                    {
                        _errorHandler.AddError(new SequenceWarning(containerA, containerB, nameA, nameB));
                    }
                    continue;
                }
            }

            // There are some unfound names at the end of A
            while (a < namesA.Count)
            {
                result.Add(new QualifiedElement(containerA, namesA[a]));
                a++;
            }

            // There are some unfound names at the end of B
            while (b < namesB.Count)
            {
                result.Add(new QualifiedElement(containerB, namesB[b]));
                b++;
            }

            return result;
        }

        /// <summary>
        /// Linear search from start that returns -1 when the name is absent; starting at the cursor
        /// skips names already consumed.
        /// </summary>
        private int IndexOf(string name, List<string> list, int start)
        {
            for (int i = start; i < list.Count; i++)
            {
                if (list[i] == name)
                {
                    return i;
                }
            }
            return -1;
        }
        
        /// <summary>
        /// Pairs a child name with the container that alone holds it, or with null when both
        /// containers hold it.
        /// </summary>
        class QualifiedElement
        {
            private readonly XContainer _container;
            private readonly string _name;

            public QualifiedElement(XContainer container, string name)
            {
                _container = container;
                _name = name;
            }

            public XContainer Container => _container;

            public string Name => _name;
        }

        /// <summary>
        /// Errors go to the handler when one is registered and are dropped otherwise.
        /// </summary>
        private void AddError(IAmalgamationError error)
        {
            if (_errorHandler != null)
            {
                _errorHandler.AddError(error);
            }
        }

        private void NotifyUser(string message)
        {
            _userNotify?.NotifyUser(message, TraceEventType.Information, null);
        }
    }
}
