/*
 * Walks a submittal through its workflow while its state id keeps a given suffix. Each pass picks
 * a transition with FindMatchingFile and builds that transition's column values with
 * BuildRowValues, which reads each column through ReadColumnValue. The label column can fall back
 * to FindFallbackLabel, which uses the response cache or the connection. The walk stops early on a
 * blank or already visited target state, when its pass budget runs out, when a step throws, or
 * when a submittal reaches a specific state and is recorded in the shared deviceFiles list.
 * ToBooleanText maps free text to the same two texts that LoadRecord writes to StatusId.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace App
{
    internal abstract partial class AttachmentHandlerBase : PathNormalizerBase, IIntegrationSource
    {
        /// <summary>
        /// Moves a submittal through its workflow while its state keeps the given
        /// suffix, applying the fields of each transition and stopping on a state that
        /// was already seen.
        /// </summary>
        private Submittal2 LoadRecord(Submittal2 file, string suffix)
        {
            // Seeded with the starting state so that a transition leading back to it ends the walk
            // instead of cycling.
            HashSet<string> seenNames = new HashSet<string>();
            seenNames.Add(file.StateId);
            int attemptsLeft = ConstantTable.Get(14340);

            // The suffix test on the argument never changes inside the loop, so if it fails the
            // submittal is returned untouched.
            while ((file.StateId ?? "").EndsWith(suffix) && suffix.EndsWith(StringTable.Get(9834)))
            {
                // The budget is compared before it is lowered: with a budget of 3, a step of 1 and
                // a floor of 0, three passes run and the fourth breaks.
                int remaining = attemptsLeft;
                attemptsLeft = remaining - ConstantTable.Get(14364);
                if (remaining <= ConstantTable.Get(14368))
                    break;

                // A null action list is replaced by an empty one, so FindMatchingFile always
                // receives a list.
                StateTransition2 match = FindMatchingFile(file.PermittedActions ?? new List<WorkflowAction>(), file.StateId, suffix);
                string nextName = match?.StateTo?.Id;
                if (string.IsNullOrWhiteSpace(nextName) || seenNames.Contains(nextName))
                    break;

                // Reaching this state from a state that already ends with it records the submittal
                // once, checked by Id, and returns without changing it.
                if (nextName == StringTable.Get(41408) && (file.StateId ?? "").EndsWith(StringTable.Get(41408)))
                {
                    if (!deviceFiles.Any(existing => existing.Id == file.Id))
                    {
                        deviceFiles.Add(file);
                        Log.Info(string.Concat(StringTable.Get(77350), file.Id, StringTable.Get(77371)));
                    }
                    return file;
                }

                string validationMessage;
                // A failed validation is only logged, and the transition still goes ahead.
                if (nextName == StringTable.Get(76347) && !TryValidateEntry(file, ForgeCurrentUserSubmittalInfo, out validationMessage))
                    Log.Warn(validationMessage);

                string previousName = file.StateId;
                try
                {
                    Dictionary<string, object> values;
                    // Leaving this state writes only the new state column, and the transition's
                    // own fields are not read.
                    if (previousName != StringTable.Get(41408))
                    {
                        values = BuildRowValues(file, match, nextName, null);
                    }
                    else
                    {
                        values = new Dictionary<string, object>();
                        values.Add(StringTable.Get(77440), nextName);
                    }
                    // State and status change before the merge, so the catch below has to put the
                    // previous state id back.
                    file.StateId = nextName;
                    file.StatusId = nextName == StringTable.Get(41408) ? StringTable.Get(71799) : StringTable.Get(77455);
                    file = MergePropertiesWithValues(file, file, values);
                    // Recording the state reached here is what lets the seenNames check above stop
                    // a loop through earlier states.
                    seenNames.Add(file.StateId);
                }
                catch (Exception ex)
                {
                    file.StateId = previousName;
                    Log.Error(StringTable.Get(77458), file.Id, previousName, nextName, ex.Message);
                    break;
                }
            }
            return file;
        }

        /// <summary>
        /// Builds the column values of one row: the source, every column the match
        /// asks for, the package id and finally any extra values given by the caller.
        /// </summary>
        private Dictionary<string, object> BuildRowValues(Submittal2 doc, StateTransition2 fileRef, string sourceFile, Dictionary<string, object> concurrencyOpts = null)
        {
            var data = new Dictionary<string, object>();
            // The source column is written first, and the transition fields below only fill keys
            // that are still missing, so they can never replace it.
            data[StringTable.Get(77440)] = sourceFile;
            if (fileRef != null)
            {
                if (fileRef.TransitionFields != null)
                {
                    foreach (string key in fileRef.TransitionFields)
                    {
                        if (!data.ContainsKey(key))
                        {
                            object val = ReadColumnValue(doc, key);
                            // Null values are left out, so a column with no value is absent from
                            // the row rather than mapped to null.
                            if (val != null)
                                data[key] = val;
                        }
                    }
                }
            }

            // For this target state the label and description are added even when the transition
            // does not list them.
            if (sourceFile == StringTable.Get(41408))
            {
                object label = ReadColumnValue(doc, StringTable.Get(77567));
                if (label != null && !data.ContainsKey(StringTable.Get(77567)))
                    data[StringTable.Get(77567)] = label;

                object description = ReadColumnValue(doc, StringTable.Get(77588));
                if (description != null && !data.ContainsKey(StringTable.Get(77588)))
                    data[StringTable.Get(77588)] = description;
            }

            // The package id is added only when no column supplied it and it is not blank.
            if (!data.ContainsKey(StringTable.Get(77619)) && !string.IsNullOrWhiteSpace(doc?.PackageId))
                data[StringTable.Get(77619)] = doc.PackageId;

            // Caller values are applied last and overwrite any key, the source column included.
            if (concurrencyOpts != null)
            {
                foreach (KeyValuePair<string, object> option in concurrencyOpts)
                    data[option.Key] = option.Value;
            }
            return data;
        }

        /// <summary>
        /// Reads the value of a named column from a file, with fallbacks for
        /// label, author, reviewer and date.
        /// </summary>
        private object ReadColumnValue(Submittal2 file, string column)
        {
            if (column == null)
                return null;

            // Columns are matched by exact string comparison, and an unknown or null column yields
            // null.
            if (column == StringTable.Get(77636))
                return file?.Title;

            if (column == StringTable.Get(77669))
            {
                string dateText = null;
                if (file != null)
                {
                    DateTime? date = file.DueDate;
                    if (date.HasValue)
                        dateText = date.Value.ToString(StringTable.Get(15532));
                }
                // Without a due date the current local time is used, formatted the same way, so
                // this column is never null.
                if (dateText == null)
                    dateText = DateTime.Now.ToString(StringTable.Get(15532));
                return dateText;
            }

            if (column == StringTable.Get(77567))
                return file?.ResponseId ?? FindFallbackLabel();

            if (column == StringTable.Get(77588))
                return file?.Description;

            if (column == StringTable.Get(77702))
                return file?.Manager ?? CurrentUser?.UserId;

            if (column == StringTable.Get(77717))
                return file?.Priority ?? StringTable.Get(12713);

            if (column == StringTable.Get(77740))
                return file?.RespondedBy ?? CurrentUser?.UserId;

            if (column == StringTable.Get(77767))
                return file?.ResponseComment ?? StringTable.Get(12713);

            if (column == StringTable.Get(77619))
                return file?.PackageId;

            return null;
        }

        /// <summary>
        /// Takes the id of the approval response option, or else of the first option.
        /// </summary>
        private string FindFallbackLabel()
        {
            // The cache is used only when it is non-empty; otherwise the connection is asked, and
            // a null reply becomes an empty list.
            List<AttributeOption> tokens = SubmittalResponsesCache != null && SubmittalResponsesCache.Any() ? SubmittalResponsesCache : Connection.LoadItemGroups(Project) ?? new List<AttributeOption>();
            AttributeOption header = tokens.FirstOrDefault(option => option.IsApproval);
            string label = header?.Id;
            // With no approval option the first option's id is taken, and an empty list gives
            // null.
            if (label == null)
                label = tokens.FirstOrDefault()?.Id;
            return label;
        }

        private static string ToBooleanText(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return StringTable.Get(12713);

            // Matching ignores case, and blank or unrecognised input returns the same default text
            // as the Priority fallback.
            string normalized = value.ToLowerInvariant();
            if (normalized == StringTable.Get(77802))
                return StringTable.Get(77455);
            if (normalized == StringTable.Get(77841))
                return StringTable.Get(71799);
            return StringTable.Get(12713);
        }
    }
}
