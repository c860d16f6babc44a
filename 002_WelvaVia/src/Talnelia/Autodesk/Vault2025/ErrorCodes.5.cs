/*
 * Maps restriction numbers, given as decimal strings, to fixed English descriptions through one
 * string switch, and holds a replaceable exception-reporting hook. GetRestrictionDescription keeps
 * no state: each call compares its argument against the case labels and returns the matching text,
 * or the final fallback for anything unmatched. WriteExceptionInfo is shared static state, so
 * whichever delegate was assigned last is the one every caller invokes.
 */
using System;

namespace Talnelia.Autodesk.Vault2025
{
    public static partial class ErrorCodes
    {
        /// <summary>
        /// Matching uses exact ordinal string equality, so "1000" matches but "01000", " 1000" or
        /// "1000.0" do not. A caller holding a numeric code must format it with plain ToString
        /// first; for example, 2010 becomes "2010" and returns the promote-or-update text. A null
        /// argument matches no case label and reaches the fallback return instead of throwing.
        /// </summary>
        public static string GetRestrictionDescription(string errorNumber)
        {
            // Labels are grouped by leading digit: 1xxx for files, folders and units of measure,
            // 2xxx for items, 3xxx for change orders, 4xxx for access lists and entity checks,
            // 5xxx for lifecycle transitions and 6xxx for property definitions. The numbering has
            // gaps, such as 1005, 1008, 1015 and 2002 to 2008, and those codes reach the fallback
            // like any unknown value.
            switch (errorNumber)
            {
                case "1000":
                    return "Operation cannot be performed because the file has dependent parents.";
                case "1001":
                    return "Operation cannot be performed because the file is checked out.";
                case "1002":
                    return "Operation cannot be performed because the file is an old version.";
                case "1003":
                    return "Operation cannot be performed because the file is linked to an item.";
                case "1004":
                    return "Operation cannot be performed because the file is attached to an item.";
                case "1006":
                    return "Operation cannot be performed because the file has a parent with the same name.";
                // Codes 1007 through 1019 concern folders, mostly moves. Codes 1012, 1013, 1014,
                // 1018 and 1019 each give a different reason a folder move is refused, so a caller
                // reporting a failed move can show the specific cause.
                case "1007":
                    return "Operation cannot be performed because the folder is the root.";
                case "1009":
                    return "Folder id is invalid.";
                case "1010":
                    return "Folder with the same name already exists in the destination folder";
                case "1011":
                    return "Folder begin moved has descendent files that are checked out.";
                case "1012":
                    return "Move folder rule-check failed: parent must exist, for all but root";
                case "1013":
                    return "Move folder rule-check failed: libs can only have non lib parent if that parent is root. libs cannot have non lib children.";
                case "1014":
                    return "Cannot finish move to destination folder because the destination folder was already created due to a concurrent operation (add,move, or rename)";
                case "1016":
                    return "Option is not set for tracking file status";
                case "1017":
                    return "Child must be set to up to date in order for parent to be set to up to date";
                case "1018":
                    return "Cannot move a folder because we are trying to move it to a child folder";
                case "1019":
                    return "Cannot move a folder to itself";
                case "1020":
                    return "The file has not been checked out";
                // The 1100 block covers units of measure rather than files, even though it sits in
                // the 1xxx range. Code 1102 describes a conversion factor whose base unit must be
                // 1.
                case "1100":
                    return "Operation cannot be performed because System Unit of Measure cannot be changed";
                case "1101":
                    return "Operation cannot be performed because Unit of Measure is already being used";
                case "1102":
                    return "Operation cannot be performed because the base unit of conversion factor is not 1";
                case "1103":
                    return "Operation cannot be performed because the Unit of Measure name conflicts with another in the same family of units";
                case "1104":
                    return "Operation cannot be performed because the Unit of Measure abbreviation conflicts with another in the same family of units";
                // This text is the same as the one for 1001, and the 3000 text is the same as the
                // 2000 text, so a description cannot be mapped back to a single code. Keep the
                // number alongside the text if the number is needed later.
                case "1105":
                    return "Operation cannot be performed because the file is checked out.";
                case "1425":
                    return "";
                // Item restrictions start here. The 2xxx texts speak of items, revisions,
                // equivalence and change-order control rather than of files.
                case "2000":
                    return "Operation cannot be performed because item is locked by another user.";
                case "2001":
                    return "Operation cannot be performed because item life cycle state must be Work In Progress.";
                case "2009":
                    return "Operation cannot be performed because an invalid unit of measure was specified.";
                case "2010":
                    return "Operation cannot be performed because the item is part of an on-going promote or update.";
                case "2011":
                    return "Operation cannot be performed because an item link prevents the deletion.";
                // Codes 2012 to 2014 concern revision formats (already in use, unchanged, not
                // existing), while 2015 concerns a previously released revision.
                case "2012":
                    return "Operation cannot be performed because a revision format is already in use.";
                case "2013":
                    return "Operation cannot be performed because the current revision formant and the new revision format are the same.";
                case "2014":
                    return "Operation cannot be performed because a revision format does not exist.";
                case "2015":
                    return "Operation cannot be performed because there is a previously released revision.";
                case "2016":
                    return "Operation cannot be performed because the item is being controlled by a change order.";
                case "2017":
                    return "Operation cannot be performed because the item is set to expire but there is no item to replace it once it does expire.";
                case "2018":
                    return "Operation cannot be performed because the item that is being added has a parent item that is the same causing a circular reference.";
                case "2019":
                    return "Operation cannot be performed because the item not restorable.";
                case "2020":
                    return "Operation cannot be performed because it would result in an equivalency conflict.";
                case "2021":
                    return "Operation cannot be performed because the item belongs to a change order.";
                // Unlike most entries, 2022 and 2036 state the restriction directly without the
                // "cannot be performed because" stem. Code 2036 also names the step the user can
                // take instead.
                case "2022":
                    return "Can not promote phantom or reference files";
                case "2024":
                    return "Operation cannot be performed because item has no state to rollback to.";
                case "2025":
                    return "Operation cannot be performed because you can not rollback a lifecycle change for a version that is associated with a closed or cancelled change order.";
                case "2026":
                    return "Operation cannot be performed because the item must be associated with an active change order.";
                case "2027":
                    return "Operation cannot be performed because the child item has a later effectivity start date/time than one of it's parents and there is no prior effective revision for the child that can be used.";
                case "2028":
                    return "Operation cannot be performed because you can not rollback a lifecycle change for a version that was created before the creation of the change order.";
                case "2029":
                    return "Operation cannot be performed when the destination object is obsolete";
                case "2030":
                    return "Operation cannot be performed because the destination item has been deleted";
                case "2031":
                    return "Operation cannot be performed because destination items cannot also be source items.";
                case "2032":
                    return "Operation cannot be performed on source items unless they created by the current promote or update operation";
                case "2033":
                    return "Operation cannot be performed configuration factories cannot be assigned to an item.";
                case "2035":
                    return "Operation cannot be performed because standard components must have an equivalence value.";
                case "2036":
                    return "Inventor drawing files cannot be assigned to items. Associate the drawing to the part or assembly file and assign the item to these files.";
                case "2037":
                    return "Operation cannot be performed because the item is not in an editable state.";
                case "2040":
                    return "Operation cannot be performed because there are links to the Item in a Folder";
                case "2041":
                    return "Operation cannot be performed because there are links to the Item in a Custom Entity";
                case "2042":
                    return "Operation cannot be performed because the item is not controlled by the change order";
                case "2044":
                    return "Operation cannot be performed because the item does not have a Lifecycle State assigned";
                case "2045":
                    return "Operation cannot be performed because the target item does not have a Lifecycle State assigned";
                case "2046":
                    return "Operation cannot be performed because the target item is not Controlled (i.e. it can be purged)";
                case "2047":
                    return "Operation cannot be performed because the target item is invalid.";
                case "2048":
                    return "";
                case "3000":
                    return "Operation cannot be performed because item is locked by another user.";
                case "3003":
                    return "Operation cannot be performed because the item is not in the 'In Review' life cycle state.";
                // The 3004 text holds two sentences joined by a newline, so a single-line field or
                // log entry shows it split across lines. The second sentence says the server may
                // raise a 303 exception instead of this restriction.
                case "3004":
                    return "Operation cannot be performed because manual life cycle state changes are not allowed.\nOperation cannot be performed because user does not have the required Delete Role for this Change Order. Note: this restriction will only be thrown by the server if the user has Uncondtional Delete permission otherwise a 303 exception will be thrown";
                case "3007":
                    return "Operation cannot be performed because there already exists a Change Order with the specified Change Order Number.";
                case "3100":
                    return "Transition out of WIP cannot be performed because of one or more property constraint violations.";
                // Code 4000 begins with "Warning:" and describes how a child ACL relates to its
                // parent, not a refused operation, unlike the entries around it.
                case "4000":
                    return "Warning:Child ACL gives a user more permissions than in parent ACL";
                case "4001":
                    return "Entity does not exist";
                case "4002":
                    return "Operation not supported for that type of entity";
                // The 5xxx codes describe lifecycle transition checks: permission (5001), property
                // criteria (5003), Released-state checks on children, containers and links (5002,
                // 5005 to 5011, 5016, 5017), and Obsolete-state checks (5013 to 5015).
                case "5001":
                    return "User does not have the permission to perform that state transition";
                case "5002":
                    return "Operation cannot be performed because a child file is not in the Released state";
                case "5003":
                    return "Entity's particular property not match the criteria defined with that transition.";
                case "5004":
                    return "Operation cannot be performed because the state is used by a tip revision";
                case "5005":
                    return "Operation cannot be performed because a child folder is not in the Released state";
                case "5006":
                    return "Operation cannot be performed because the container has a file that is not in the Released state";
                case "5007":
                    return "Operation cannot be performed because the container has a linked file that is not in the Released state";
                case "5008":
                    return "Operation cannot be performed because the container has a linked folder that is not in the Released state";
                case "5009":
                    return "Operation cannot be performed because the container has a linked custom entity that is not in the Released state";
                case "5010":
                    return "Operation cannot be performed because a child item is not in the Released state";
                case "5011":
                    return "Operation cannot be performed because the Container has a linked item that is not in the Released state.";
                case "5012":
                    return "Operation cannot be performed because the file links of an item are not up to date.";
                case "5013":
                    return "Operation cannot be performed because the child file is in the Obsolete state";
                case "5014":
                    return "Operation cannot be performed because the child folder is in the Obsolete state";
                case "5015":
                    return "Operation cannot be performed because the child item is in the Obsolete state";
                case "5016":
                    return "Operation cannot be performed because the file links of an item are not in the Released state";
                case "5017":
                    return "Operation cannot be performed because the child item has never been in the Released state";
                // Codes 5030 to 5032 concern manual state changes and change-order control of
                // files. The 5030 text repeats the first sentence of 3004 without its trailing
                // period.
                case "5030":
                    return "Operation cannot be performed because manual life cycle state changes are not allowed";
                case "5031":
                    return "Operation cannot be performed because the file is being controlled by a change order";
                case "5032":
                    return "Operation cannot be performed because the file is not controlled by the Change Order";
                // The 6xxx codes state conditions on a property definition: an invalid id, a
                // system definition, use by an entity, association with an entity class or
                // category, or reservation for system use.
                case "6000":
                    return "PropertyDefId is invalid.";
                case "6001":
                    return "PropertyDef is a System Property Definition.";
                case "6002":
                    return "PropertyDef is in use for at least one Entity.";
                case "6003":
                    return "PropertyDef is associated to an EntityClass.";
                case "6004":
                    return "PropertyDef is associated to a Category.";
                case "6005":
                    return "PropertyDef is a\u00A0UDP for system use.";
            }
            // Null, unlisted and malformed input all reach this line alike, and the method does
            // not throw for any argument.
            return "";
        }

        /// <summary>
        /// This public static mutable field starts as a no-op lambda, so invoking it does nothing
        /// until a handler is assigned. Each assignment replaces the handler for every caller in
        /// the process, and invoking it after null has been assigned throws NullReferenceException.
        /// </summary>
        public static Action<Exception> WriteExceptionInfo = (ex) => { };
    }
}
