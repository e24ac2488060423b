using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    /// <summary>
    /// AllowedMethodsParser class for allowed method of installation fele for which there is a visual binding between the value choosed by the user and the next choice.
    /// </summary>    
    [Serializable]
    public class AllowedMethodsParser
    {
        /// <summary>
        /// Documents are not serialized; GetDocumentsIfNeeded reloads them after deserialization.
        /// </summary>
        [NonSerialized]
        XDocument allowedMethodsDocument;



        /// <summary>
        /// where to set the new selection
        /// </summary>
        bool loadDefault;

        /// <summary>
        /// Needed after deserialization too, because the param file name is derived from the
        /// owner's type.
        /// </summary>
        CableMethodOfInstallation owner;

        [NonSerialized]
        XDocument paramDocument;

        DependentPropertyNode root;



        #region constructor

        public AllowedMethodsParser(CableMethodOfInstallation cableMethodOfInstallation)
        {
            owner = cableMethodOfInstallation;
            GetDocumentsIfNeeded();
        }

        void GetDocumentsIfNeeded()
        {
            // Both are reloaded together if either one is missing.
            if (allowedMethodsDocument == null || paramDocument == null)
            {
                allowedMethodsDocument = MethodsOfInstallationFileCache.Instance.FindAllowedMethodOfInstallationFile();
                paramDocument = MethodsOfInstallationFileCache.Instance.FindMethodOfInstallationParamFile(owner);
            }
        }

        /// <summary>
        /// adds root node, if does not exists; otherwise replaces old root node with new one
        /// </summary>
        /// <param name="dependentPropertyInfo"></param>
        public void AddRootProperty(DependentProperty dependentPropertyInfo)
        {
            // Replaces the whole tree, so children must be added after the root.
            root = new DependentPropertyNode(dependentPropertyInfo);
        }

        /// <summary>
        /// add child grid to  given parent grid
        /// </summary>
        /// <param name="parentProperty"></param>
        /// <param name="electricalDependentProperty"></param>
        public void AddDependentProperty(ElectricalProperty parentProperty,ElectricalProperty electricalDependentProperty)
        {
            // Parent must already be in the tree; otherwise parentNode is null and Add throws.
            DependentPropertyNode parentNode = FindNodeInTreeFromProperty(parentProperty);
            DependentPropertyNode child = new DependentPropertyNode(BuildDependentProperty(electricalDependentProperty), parentNode);
            parentNode.Childs.Add(child);
        }

        static DependentProperty BuildDependentProperty(ElectricalProperty dependentProperty)
        {
            if (dependentProperty is StringCollectionElectricalProperty)
            {
                return new StringCollectionDependentProperty(dependentProperty as StringCollectionElectricalProperty);
            }
            if (dependentProperty is DoubleElectricalProperty)
            {
                return new DoubleDependentProperty(dependentProperty as DoubleElectricalProperty);
            }
            if (dependentProperty is IntegerElectricalProperty)
            {
                return new IntegerDependentProperty(dependentProperty as IntegerElectricalProperty);
            }
            if (dependentProperty is StringElectricalProperty)
            {
                return new StringDependentProperty(dependentProperty as StringElectricalProperty);
            }

            // Order matters if these property types inherit from one another; the first match
            // wins.
            throw new NotSupportedException(dependentProperty.GetType().ToString());
        }

        DependentPropertyNode FindNodeInTreeFromProperty(ElectricalProperty property)
        {
            return FindNodeInTreeFromProperty(root, property);
        }

        DependentPropertyNode FindNodeInTreeFromProperty(DependentPropertyNode node, ElectricalProperty property)
        {
            // Matched by reference, not by value.
            if (node.DependentProperty.Property == property)
            {
                return node;
            }

            foreach (DependentPropertyNode child in node.Childs)
            {
                DependentPropertyNode foundProperty = FindNodeInTreeFromProperty(child, property);
                if (foundProperty != null)
                {
                    return foundProperty;
                }
            }
            return null;
        }

        /// <summary>
        /// A row fits only if it matches the node and every ancestor up to the root; a null node
        /// accepts every row.
        /// </summary>
        static bool DoesRowContainsParentSelection(XElement row, DependentPropertyNode changedPropertyNode)
        {
            DependentPropertyNode current = changedPropertyNode;
            if (current == null)
            {
                return true;
            }
            while (current != null)
            {
                if (current.DependentProperty.DoesRowContainsPropertyValue(row))
                {
                    current = current.Parent;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// handle changes in parent grid:
        /// gets all rows from allowed methods matching parent properties, then for each child grid
        /// gets the values of those rows, assigns them and goes on to the child's children.
        /// An empty set of values means the resource file could not be read correctly.
        /// </summary>
        /// <param name="changedProperty"></param>
        public void HandlePropertyChange(ElectricalProperty changedProperty)
        {
            DependentPropertyNode changedNode = FindNodeInTreeFromProperty(changedProperty);
            // Defaults are loaded only when the root changes, so changing a lower choice keeps the
            // user's other choices.
            loadDefault = changedNode == root;
            GetDocumentsIfNeeded();
            // Child change events are muted while values cascade, so each assignment does not
            // restart this handling; they are turned back on afterwards.
            ForAllChildSetIsEnableEvent(changedNode, false);
            try
            {
                List<XElement> possibleRows = GetRowContainingParentSelection(changedNode);
                HandlePropertyChange(changedNode, possibleRows);
            }
            finally
            {
                ForAllChildSetIsEnableEvent(changedNode, true);
            }
        }

        List<XElement> GetRowContainingParentSelection(DependentPropertyNode changedNode)
        {
            return allowedMethodsDocument.Descendants("Row").Where(row => DoesRowContainsParentSelection(row, changedNode)).ToList();
        }

        void ForAllChildSetIsEnableEvent(DependentPropertyNode node, bool enable)
        {
            if (node == null || node.Childs == null)
            {
                return;
            }
            foreach (DependentPropertyNode child in node.Childs)
            {
                child.DependentProperty.Property.IsEventEnabled = enable;
                ForAllChildSetIsEnableEvent(child, enable);
            }
        }

        void HandlePropertyChange(DependentPropertyNode changedNode, List<XElement> possibleRows)
        {
            if (changedNode == null)
            {
                return;
            }

            foreach (DependentPropertyNode child in changedNode.Childs)
            {
                string currentPropertyName = child.DependentProperty.PropertyName;
                // Every row must carry the child's column, or Element returns null and reading
                // Value throws.
                List<string> childValues = possibleRows.Select(row => row.Element(currentPropertyName).Value).Distinct().ToList();
                if (childValues.Count == 0)
                {
                   // No matching row means the rule file does not cover the current selection.
                   throw MoiParsingException.GetImpossibleToFindNodeException(changedNode);
                }

                child.DependentProperty.SetValues(childValues);
                LoadDefaultIfNeeded(child);
                if (child.Childs.Count > 0)
                {
                    // Rows are filtered again using the child's new value before going down, so
                    // grandchildren see only rows consistent with the whole path.
                    List<XElement> descendens = GetRowContainingParentSelection(child);
                    HandlePropertyChange(child, descendens);
                }
            }
        }

        void LoadDefaultIfNeeded(DependentPropertyNode child)
        {
            if (loadDefault)
            {
                string defaultValue = GetDefaultValue(child);
                if (defaultValue != null)
                {
                    child.DependentProperty.LoadDefaultValue(defaultValue);
                }
            }
        }

        string GetDefaultValue(DependentPropertyNode child)
        {
            string rootName = root.DependentProperty.PropertyName;
            string rootValue = root.DependentProperty.Property.ReadValue().ToString();
            string childName = child.DependentProperty.PropertyName;
            // Every Default node must hold the root column. A child default is used only when
            // exactly one Default fits the root value; several or none leave the value as it is.
            List<XElement> possibleDefaults = paramDocument.Descendants("Default").Where(node => node.Element(rootName).Value.Equals(rootValue)).Select(node => node.Element(childName)).ToList();
            if (possibleDefaults.Count == 1 && possibleDefaults[0] != null)
            {
                return possibleDefaults[0].Value;
            }
            return null;
        }

        internal void SetTestInstallationMethod(string installationMethodNumber)
        {
            // Test helper that selects an installation by its method number, within the current
            // root choice.
            List<XElement> moiRows = allowedMethodsDocument.Descendants("Row").Where(node => DoesRowContainsParentSelection(node, root) && node.Element("InstallationMethodNumber").Value.Equals(installationMethodNumber)).ToList();
            AssignFirstRow(installationMethodNumber, moiRows);
        }

        void AssignFirstRow(string installationMethodNumber, List<XElement> rows)
        {
            if (rows.Count < 1)
            {
                throw new MoiParsingException("IECCableSizingTests test support exception");
            }
            string situation = rows[0].Element("Situation").Value;
            string system = rows[0].Element("InstallationSystem").Value;
            string subInstallationSystem = rows[0].Element("SubInstallationSystem").Value;
            // Setting these is expected to fire the cascade that fills InstallationMethodNumber,
            // which is then checked.
            owner.Situation.Value = situation;
            owner.InstallationSystem.Value = system;
            owner.SubInstallationSystem.Value = subInstallationSystem;
            if (owner.InstallationMethodNumber.Value != installationMethodNumber)
            {
                throw new MoiParsingException("IECCableSizingTests test support exception");
            }
        }

        internal void SetTestInstallationMethod(string installationMethodReference, string installationMethodNumber, string currentSubInstallationMethodReference)
        {
            List<XElement> moiRows = null;
            if (string.IsNullOrEmpty(currentSubInstallationMethodReference))
            {
                // Underground, hence the SubInstallationSystem column is empty in the allowed method file. 
                moiRows = allowedMethodsDocument.Descendants("Row").Where(node => DoesRowContainsParentSelection(node, root) && node.Element("InstallationMethodNumber").Value.Equals(installationMethodNumber) && node.Element("ReferenceMethod").Value.Equals(installationMethodReference)).ToList();
            }
            else
            {
                moiRows = allowedMethodsDocument.Descendants("Row").Where(node => DoesRowContainsParentSelection(node, root) && node.Element("InstallationMethodNumber").Value.Equals(installationMethodNumber) && node.Element("ReferenceMethod").Value.Equals(installationMethodReference) && node.Element("SubInstallationSystem").Value.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Contains(currentSubInstallationMethodReference.ToUpper(System.Globalization.CultureInfo.InvariantCulture))).ToList();
            }
            if (moiRows.Count == 0)
            {
                AssignFirstRow(installationMethodNumber, moiRows);
            }
            AssignFirstRow(installationMethodNumber, moiRows);
        }

        #endregion constructor

        #region bl
        /// <summary>
        /// if modification has been made on allowed methods file, check if at least one row contains previous selection which are situation, installation system and sub installation system
        /// </summary>
        /// <param name="previousSituation"></param>
        /// <param name="previousInstallationSystem"></param>
        /// <param name="previousSubInstallationSystem"></param>
        public bool IsMethodAllowed(string previousSituation, string previousInstallationSystem, string previousSubInstallationSystem)
        {
            GetDocumentsIfNeeded();
            // Exact, case-sensitive match on all three columns within the current root choice.
            return allowedMethodsDocument.Descendants("Row").Where(node => DoesRowContainsParentSelection(node, root) && node.Element("Situation").Value.Equals(previousSituation) && node.Element("InstallationSystem").Value.Equals(previousInstallationSystem) && node.Element("SubInstallationSystem").Value.Equals(previousSubInstallationSystem)).ToList().Count > 0;
        }

        #endregion bl

        /// <summary>
        /// Only the root's direct children are listed, not deeper nodes.
        /// </summary>
        public Collection<ElectricalProperty> UserProperties
        {
            get 
            {
                Collection<ElectricalProperty> temp = new Collection<ElectricalProperty>();
                foreach (DependentPropertyNode child in root.Childs)
                {
                    temp.Add(child.DependentProperty.Property);                    
                }
                return temp;
            }
        }
    }
}
