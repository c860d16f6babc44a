/*
 * Wraps one Vault custom entity for editing. The constructor either loads an existing entity by Id
 * or prepares an unsaved one from a NewCustomObject, then reads its property values and the
 * definitions that describe them. Callers change values through SetPropertyValue, or through the
 * FormControlPropertyBinder once SetForm has attached a form. SaveToVault creates or renames the
 * entity, sets category and lifecycle on a new one, then sends property updates. A copy of the
 * values as last read from Vault is kept beside the working values so the two can be compared.
 * Before* handlers can cancel an operation by returning false, and After* handlers run once it
 * completes.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Connectivity.WebServicesTools;
using WelvaVia;
using WelvaVia.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Talnelia.Autodesk.Vault2025.Util;

namespace Talnelia.Autodesk.Vault2025.ObjectEditor
{
    public class CustomObjectEditor
    {
        #region Events
        /// <summary>
        /// Raised as the last step of the constructor, after property values and definitions are
        /// loaded.
        /// </summary>
        public event OnCreationHandler OnCreation;
        public delegate void OnCreationHandler(CustomObjectEditor editor);

        /// <summary>
        /// Returning false makes SetForm return before anything is bound.
        /// </summary>
        public event BeforeSetFormHandler BeforeSetForm;
        public delegate Boolean BeforeSetFormHandler(CustomObjectEditor editor);

        public event AfterSetFormHandler AfterSetForm;
        public delegate void AfterSetFormHandler(CustomObjectEditor editor);

        /// <summary>
        /// Handlers receive the target state Id; returning false makes ChangeLifeCycleState return
        /// false without calling Vault.
        /// </summary>
        public event BeforeLifeCycleStateChangeHandler BeforeLifeCycleStateChange;
        public delegate Boolean BeforeLifeCycleStateChangeHandler(CustomObjectEditor editor, Int64 toStateId);

        public event AfterLifeCycleStateChangeHandler AfterLifeCycleStateChange;
        public delegate void AfterLifeCycleStateChangeHandler(CustomObjectEditor editor);

        /// <summary>
        /// Returning false ends SaveToVault before any Vault call, rename or property refresh.
        /// </summary>
        public event BeforeSaveToVaultHandler BeforeSaveToVault;
        public delegate Boolean BeforeSaveToVaultHandler(CustomObjectEditor editor);

        public event AfterSaveToVaultHandler AfterSaveToVault;
        public delegate void AfterSaveToVaultHandler(CustomObjectEditor editor);
        #endregion Events

        public CustEnt CustomObject { get; private set; }
        public Connection VaultConnection { get; set; }
        public WebServiceManager VaultService { get; set; }
        /// <summary>
        /// Used as the name only while NameControl is null; once a control is attached, its Text is
        /// the name.
        /// </summary>
        internal String _name;
        /// <summary>
        /// Copy of the property values as last read by RefreshPropertyValues; the GetVault* reads
        /// and the unbound update comparison use it.
        /// </summary>
        private PropInst[] _properties_VaultValues;
        /// <summary>
        /// Null when editing an existing entity; for a new one it supplies the definition, category
        /// and lifecycle definition used by the constructor and the first save.
        /// </summary>
        private NewCustomObject? _newCustomObject;

        public String Name
        {
            get
            {
                if (NameControl != null)
                {
                    return NameControl.Text;
                }
                else
                {
                    return _name ?? "";
                }
            }
            set
            {
                // Skips the write when the value already matches; a null value differs from the
                // empty name, so with a control it becomes empty text.
                if (value != Name)
                {
                    if (NameControl != null)
                    {
                        NameControl.Text = value ?? "";
                    }
                    else
                    {
                        _name = value;
                    }
                }
            }
        }
        public Boolean FormIsBound { get; private set; }
        public Control NameControl { get; set; }
        public FormControlPropertyBinder PropertyBinder { get; private set; }
        public PropDefInfo[] PropertyInfo { get; private set; }
        public PropInst[] Properties { get; private set; }

        /// <summary>
        /// Vault assigns a non-zero Id in AddCustomEntity, so the placeholder built in the
        /// constructor stays new until the first save.
        /// </summary>
        public Boolean IsNew
        {
            get
            {
                return CustomObject.Id == 0;
            }
        }

        /// <summary>
        /// A non-zero customObjectId takes priority over newCustomObject, and the connection's
        /// WebServiceManager takes priority over service.
        /// </summary>
        public CustomObjectEditor(Connection connection, Int64 customObjectId = 0, NewCustomObject? newCustomObject = null, WebServiceManager service = null)
        {
            VaultConnection = connection;
            if (VaultConnection != null)
            {
                VaultService = VaultConnection.WebServiceManager;
            }
            else
            {
                VaultService = service;
            }
            _newCustomObject = newCustomObject;

            Int64 categoryId = 0;
            if (customObjectId != 0)
            {
                CustomObject = VaultService.CustomEntityService.GetCustomEntitiesByIds(customObjectId.ToSingleArray()).First();
                Name = CustomObject.Name;

                categoryId = CustomObject.Cat.CatId;
            }
            else if (_newCustomObject != null)
            {
                // Unsaved placeholder with Id 0 that carries only its definition Id; the name
                // starts as "New".
                CustomObject = new CustEnt()
                {
                    CustEntDefId = _newCustomObject.Value.DefinitionId
                };
                Name = "New";

                categoryId = newCustomObject.Value.CategoryId;
            }
            else
            {
                throw new InvalidDataException("Either an existing custom object Id or new custom object information must be provided.");
            }

            // Created with the current Id, which is 0 for a new entity; SaveToVault updates
            // EntityId after the first save.
            this.PropertyBinder = new FormControlPropertyBinder(this.CustomObject.Id);

            // Values are read before definitions because FillPropertyDefinitions adds definitions
            // for any value in Properties that the category doesn't cover.
            RefreshPropertyValues();
            FillPropertyDefinitions(categoryId);

            if (OnCreation != null)
            {
                OnCreation(this);
            }
        }

        /// <summary>
        /// Example: the category gives definitions 10 and 11 and Properties holds values for 10 and
        /// 25, so only 25 is requested by Id and PropertyInfo ends as 10, 11, 25. A category Id of
        /// 0 or less skips the category lookup.
        /// </summary>
        public void FillPropertyDefinitions(Int64 categoryId)
        {
            List<PropDefInfo> propertyInfo = new List<PropDefInfo>();

            if (categoryId > 0)
            {
                propertyInfo.AddRange(API.GetPropertyDefsOfCategory<PropDefInfo>(VaultService, categoryId));
            }

            if (this.Properties != null && this.Properties.Length > 0)
            {
                IEnumerable<Int64> propDefIdsToPull = this.Properties
                        .Select(x => x.PropDefId)
                        .Where(x => !propertyInfo.Select(y => y.PropDef.Id).Contains(x));

                if (propDefIdsToPull.Count() > 0)
                {
                    PropDefInfo[] propertyInfoSupplement = VaultService.PropertyService.GetPropertyDefinitionInfosByEntityClassId("CUSTENT", propDefIdsToPull.ToArray());
                    propertyInfo.AddRange(propertyInfoSupplement);
                }
            }

            PropertyInfo = propertyInfo.ToArray();
        }

        /// <summary>
        /// Keeps the entity Vault returns so later state checks see the new state.
        /// </summary>
        public Boolean ChangeLifeCycleState(Int64 toStateId, String comment = null)
        {
            if (CustomObject.LfCyc.LfCycStateId == toStateId)
            {
                return false;
            }

            if (BeforeLifeCycleStateChange != null && !BeforeLifeCycleStateChange(this, toStateId))
            {
                return false;
            }

            //Change the state.
            CustEnt[] updates = VaultService.CustomEntityService.UpdateCustomEntityLifeCycleStates(CustomObject.Id.ToSingleArray(), toStateId.ToSingleArray(), comment);
            // If Vault returns no entity, CustomObject keeps its old state, but the After event is
            // still raised and true is returned.
            if (updates.Length > 0)
            {
                CustomObject = updates[0];
            }

            if (AfterLifeCycleStateChange != null)
            {
                AfterLifeCycleStateChange(this);
            }

            return true;
        }

        /// <summary>
        /// A new entity has no Vault values, so both working values and snapshot start empty.
        /// Calling this discards any unsaved values set through SetPropertyValue.
        /// </summary>
        public void RefreshPropertyValues()
        {
            if (!IsNew)
            {
                this.Properties = this.VaultService.PropertyService.GetPropertiesByEntityIds("CUSTENT", this.CustomObject.Id.ToSingleArray());
            }
            else
            {
                this.Properties = new PropInst[0];
            }
            // The snapshot holds copies of the PropInst objects, so setting Val on a working value
            // leaves the vault value as it was read.
            _properties_VaultValues = this.Properties.Select(x => new PropInst() { EntityId = x.EntityId, PropDefId = x.PropDefId, Val = x.Val, ValTyp = x.ValTyp }).ToArray();
        }

        /// <summary>
        /// A String is always treated as a display name, even "42"; any other object is parsed from
        /// its ToString, so an Int32 or Int64 works as an Id. Returns false only when a name
        /// matches no definition.
        /// </summary>
        public Boolean SetPropertyValue(Object propertyNameOrId, Object value)
        {
            Int64 propertyId = 0;
            PropDefInfo propertyDef = null;

            if (propertyNameOrId.GetType() == typeof(String))
            {
                propertyDef = PropertyInfo.FirstOrDefault(x => x.PropDef.DispName == (String)propertyNameOrId);
                if (propertyDef == null)
                {
                    return false;
                }

                propertyId = propertyDef.PropDef.Id;
            }
            else if (Int64.TryParse(propertyNameOrId.ToString(), out propertyId))
            {
                propertyDef = PropertyInfo.FirstOrDefault(x => x.PropDef.Id == propertyId);
            }
            else
            {
                throw new Exception("Either a Property Name or Id must be provided.");
            }

            // With no value yet for this definition, one is built from the definition's default
            // value and type and appended, so Properties is replaced by a longer array.
            PropInst property = Properties.FirstOrDefault(x => x.PropDefId == propertyId);
            if (property == null)
            {
                property = new PropInst()
                {
                    EntityId = CustomObject.Id,
                    PropDefId = propertyDef.PropDef.Id,
                    Val = propertyDef.PropDef.DfltVal,
                    ValTyp = propertyDef.PropDef.Typ
                };

                List<PropInst> properties = this.Properties.ToList();
                properties.Add(property);
                this.Properties = properties.ToArray();
            }

            // Changes the working copy only; the snapshot keeps the value read earlier, which the
            // unbound save compares against.
            property.Val = value;

            if (FormIsBound)
            {
                // Only the changed definition's bindings are refreshed, so the form shows the new
                // value.
                PropertyBinder.RefreshBindings(Properties, propertyDef.PropDef.ToSingleArray());
            }

            return true;
        }

        /// <summary>
        /// Order matters: a new entity is first added to get its Id, then its category and
        /// lifecycle are set, and only then are properties written, since they are sent only once
        /// the entity has a non-zero Id.
        /// </summary>
        public void SaveToVault()
        {
            if (BeforeSaveToVault != null && !BeforeSaveToVault(this))
            {
                return;
            }

            // A name change drives both creation and renaming; a new placeholder's CustEnt name is
            // not set, so it differs from Name and triggers AddCustomEntity.
            if (Name != CustomObject.Name)
            {
                if (IsNew)
                {
                    //First save in Vault to get the Id.
                    this.CustomObject = VaultService.CustomEntityService.AddCustomEntity(CustomObject.CustEntDefId, Name);
                    // Points the binder at the new Id so its update data targets the saved entity.
                    this.PropertyBinder.EntityId = this.CustomObject.Id;

                    Int64 categoryId = _newCustomObject != null ? _newCustomObject.Value.CategoryId : 0;
                    Int64 lifeCycleDefId = _newCustomObject != null ? _newCustomObject.Value.LifeCycleDefId : 0;

                    // Category and lifecycle are applied only when the new-object info names a
                    // category; a lifecycle definition Id of 0 falls back to the category's
                    // lifecycle definition.
                    if (categoryId != 0)
                    {
                        if (CustomObject.Cat.CatId != categoryId)
                        {
                            this.CustomObject = VaultService.CustomEntityService.UpdateCustomEntityCategories(CustomObject.Id.ToSingleArray(), categoryId.ToSingleArray()).First();
                        }

                        LfCycDef lifeCycleDef = null;
                        if (lifeCycleDefId != 0)
                        {
                            lifeCycleDef = VaultService.LifeCycleService.GetLifeCycleDefinitionsByIds(lifeCycleDefId.ToSingleArray()).First();
                        }
                        else
                        {
                            lifeCycleDef = API.GetLifeCycleDefOfCategory(VaultService, categoryId);
                        }
                        // Assigns the definition with its default state, and is skipped when the
                        // entity already uses that definition.
                        if (lifeCycleDef != null && (CustomObject.LfCyc == null || CustomObject.LfCyc.LfCycDefId != lifeCycleDef.Id))
                        {
                            this.CustomObject = VaultService.CustomEntityService.UpdateCustomEntityLifeCycleDefinitions(CustomObject.Id.ToSingleArray(), lifeCycleDef.Id.ToSingleArray(), API.GetDefaultLifeCycleState(lifeCycleDef).Id.ToSingleArray(), null).First();
                        }
                    }
                }
                else
                {
                    this.CustomObject = VaultService.CustomEntityService.UpdateCustomEntity(CustomObject.Id, Name);
                }
            }

            // Skipped while the entity is still unsaved.
            if (!IsNew)
            {
                Int64[] entityIds = null;
                PropInstParamArray propertyValuesArray = null;
                if (FormIsBound)
                {
                    PropertyBinder.GenerateVaultUpdateData(out entityIds, out propertyValuesArray);
                }
                else
                {
                    GenerateVaultUpdateData(out entityIds, out propertyValuesArray);
                }

                // The update data holds one entity Id per changed property, all the same; one Id
                // is kept and every value is sent as a single PropInstParamArray for it.
                if (entityIds.Length > 0)
                {
                    //These values are all from the same Customer Object--just keep the one.
                    entityIds = entityIds.First().ToSingleArray();


                    VaultService.CustomEntityService.UpdateCustomEntityProperties(entityIds, propertyValuesArray.ToSingleArray());
                }
            }

            // Re-reading after the save makes the snapshot and working values match Vault again.
            RefreshPropertyValues();

            if (AfterSaveToVault != null)
            {
                AfterSaveToVault(this);
            }
        }

        /// <summary>
        /// Looks up the definition by display name and reads the working value; an unknown name or
        /// a definition with no value returns defaultValue.
        /// </summary>
        public Object GetPropertyValue(String propertyName, Object defaultValue = null)
        {
            PropDefInfo propDef = PropertyInfo.FirstOrDefault(x => x.PropDef.DispName == propertyName);
            if (propDef == null)
            {
                return defaultValue;
            }

            return GetPropertyValue(propDef.PropDef.Id, defaultValue);
        }
        public Object GetPropertyValue(Int64 propertyId, Object defaultValue = null)
        {
            return GetPropertyValue(Properties, propertyId, defaultValue);
        }

        /// <summary>
        /// Same lookup, but against the snapshot from the last refresh, so edits since then don't
        /// show.
        /// </summary>
        public Object GetVaultPropertyValue(String propertyName, Object defaultValue = null)
        {
            PropDefInfo propDef = PropertyInfo.FirstOrDefault(x => x.PropDef.DispName == propertyName);
            if (propDef == null)
            {
                return defaultValue;
            }

            return GetVaultPropertyValue(propDef.PropDef.Id, defaultValue);
        }
        public Object GetVaultPropertyValue(Int64 propertyId, Object defaultValue = null)
        {
            return GetPropertyValue(GetVaultPropertyValues(), propertyId, defaultValue);
        }
        /// <summary>
        /// Returns a new array so callers cannot replace snapshot entries, though the PropInst
        /// objects themselves are shared.
        /// </summary>
        public PropInst[] GetVaultPropertyValues()
        {
            return _properties_VaultValues.ToArray();
        }

        /// <summary>
        /// Discards working edits by re-reading from Vault, then pushes those values into the bound
        /// controls.
        /// </summary>
        public void RefreshPropertyBindings()
        {
            RefreshPropertyValues();
            PropertyBinder.RefreshBindings(Properties);
        }

        /// <summary>
        /// Example: with name "Pump" and title "Old: Editor", the text after the last colon is
        /// kept, giving "Pump: Editor"; a title already starting with "Pump" is left as is. A new
        /// entity gets "&lt;New&gt;:" prefixed on each call.
        /// </summary>
        public void ResetName(Form customObjectForm)
        {
            if (NameControl != null)
            {
                NameControl.Text = CustomObject.Name;
            }

            String formText = customObjectForm.Text;

            if (IsNew)
            {
                formText = "<New>:" + formText;
            }
            else if (!formText.StartsWith(CustomObject.Name))
            {
                formText = CustomObject.Name + ": " + formText.Substring(formText.LastIndexOf(":") + 1).Trim();
            }
            customObjectForm.Text = formText;
        }

        /// <summary>
        /// After this, SetPropertyValue refreshes bindings and SaveToVault takes update data from
        /// the binder instead of comparing values itself.
        /// </summary>
        public void SetForm(ICustomObjectEditorForm customObjectForm)
        {
            if (BeforeSetForm != null && !BeforeSetForm(this))
            {
                return;
            }

            this.FormIsBound = true;

            // Set before ResetName so it writes the saved name into the form's control; from here
            // on Name reads that control.
            this.NameControl = customObjectForm.NameControl;

            PropertyBinder.RefreshLabels();
            this.PropertyBinder.RefreshBindings(this.Properties);

            // The form must also be a Form, or the cast throws.
            ResetName((Form)customObjectForm);

            if (AfterSetForm != null)
            {
                AfterSetForm(this);
            }
        }

        #region Private Methods
        /// <summary>
        /// DefaultIfEmpty yields defaultValue only when no value matches, so a stored null is
        /// returned as null rather than the default.
        /// </summary>
        private Object GetPropertyValue(PropInst[] properties, Int64 propertyId, Object defaultValue = null)
        {
            object value = properties.Where(x => x.PropDefId == propertyId)
                                     .Select(x => x.Val)
                                     .DefaultIfEmpty(defaultValue)
                                     .FirstOrDefault();

            return value;
        }

        /// <summary>
        /// For each known definition, compares the snapshot value with the working value; where
        /// they differ, it adds the entity Id and a PropInstParam with the working value, keeping
        /// both lists aligned.
        /// </summary>
        private void GenerateVaultUpdateData(out Int64[] entityIds, out PropInstParamArray propertyValuesArray)
        {
            List<Int64> customObjectIds = new List<Int64>();
            List<PropInstParam> properties = new List<PropInstParam>();

            foreach (PropDefInfo propInfo in this.PropertyInfo)
            {
                Object vaultValue = GetVaultPropertyValue(propInfo.PropDef.DispName);
                Object userValue = GetPropertyValue(propInfo.PropDef.DispName);

                if (vaultValue != userValue)
                {
                    customObjectIds.Add(CustomObject.Id);
                    properties.Add(new PropInstParam()
                    {
                        PropDefId = propInfo.PropDef.Id,
                        Val = userValue
                    });
                }
            }

            entityIds = customObjectIds.ToArray();
            propertyValuesArray = new PropInstParamArray()
            {
                Items = properties.ToArray()
            };
        }
        #endregion Private Methods

        #region Structs
        /// <summary>
        /// The category Id is set on first save, and a LifeCycleDefId of 0 means the category's
        /// lifecycle definition is used.
        /// </summary>
        public struct NewCustomObject
        {
            public Int64 DefinitionId;
            public Int64 CategoryId;
            public Int64 LifeCycleDefId;
        }
        #endregion Structs
    }
}
