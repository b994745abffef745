/*
 * Keeps a process-wide table of AI model names mapped to stored strings. The table is loaded
 * lazily from the store named by raldaDex.g[0] and written back through raldaDex.AeqqVB after each
 * change. Every public method first runs Initialize while ModelListFile is still null, then reads
 * or rebuilds the shared static ModelList. The default model is marked by a leading '*' on its
 * key, so lookups strip one '*' from the caller's name and try the plain key before the starred
 * one. SetDefaultModel rebuilds the table so that only the chosen name keeps the '*'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PririTia  {
    internal class AIModelTools
    {
         /// <summary>
         /// Source handed to raldaDex for loading and saving; null means not yet loaded, and each
         /// public method tests it to decide whether to run Initialize.
         /// </summary>
         static string ModelListFile { get; set; } = null;
        /// <summary>
        /// Keys ending in any of these are hidden from GetModelNames and are removed together with
        /// their base name by DeleteModel; Initialize sets it to an empty list.
        /// </summary>
        static  List<string> ExcludedSuffixes { get; set; }

        // Dictionary to hold the properties (default/cached values) of the model
        static Dictionary<string, string> ModelList = new Dictionary<string, string>();
        /// <summary>
        /// Replaces the whole in-memory table with whatever raldaDex.Ae0q9jGV returns for
        /// ModelListFile.
        /// </summary>
        private static void Initialize()
        {
            ModelListFile = raldaDex.g[0];
            ExcludedSuffixes = new List<string>();
            ModelList = raldaDex.Ae0q9jGV(ModelListFile);
        }

        // Retrieves a list of all existing AI models (keys of the cached dictionary)
        internal static List<string> GetModelNames()
        {
            if (ModelListFile == null)
            {
                Initialize();
            }

            // The default model's key comes back with its '*' still attached, so "*a" rather than
            // "a".
            List<string> modelNames = new List<string>();
            foreach (var key in ModelList.Keys)
            {
                bool excluded = false;
                foreach (var suffix in ExcludedSuffixes)
                {
                    if (key.EndsWith(suffix))
                    {
                        excluded = true;
                        break;
                    }
                }

                if (!excluded)
                {
                    modelNames.Add(key);
                }
            }

            // List.Sort with no comparer uses the current culture's string comparison, so the
            // order can differ between cultures.
            modelNames.Sort();
            return modelNames;
        }

        // Check if a model name exists in the cached dictionary
        internal static bool ModelExists(string modelName)
        {
            if (ModelListFile == null)
            {
                Initialize();
            }

            // Null or empty names are rejected here, before StartsWith, which would throw on null.
            if (string.IsNullOrEmpty(modelName))
            {
                return false;
            }

            string name = "";
            // Only one leading '*' is stripped: "*gpt" looks up "gpt" then "*gpt", while "**gpt"
            // looks up "*gpt" then "**gpt".
            if (modelName.StartsWith('*'))
            {
                name = modelName.Substring(1);
            }
            else
            {
                name = modelName;
            }

            string value = null;
            if (ModelList.ContainsKey(name))
            {
                value = ModelList[name];
            }
            else if (ModelList.ContainsKey("*" + name))
            {
                value = ModelList["*" + name];
            }

            // An entry whose stored value is null or empty counts as absent, so this can return
            // false for a key that GetModelNames lists.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            return true;
        }

        // Retrieves a value from the cached dictionary
        internal static string GetModelProperties(string modelName)
        {
            if (ModelListFile == null)
            {
                Initialize();
            }

            // Uses the same name resolution as ModelExists but returns the stored string itself,
            // or null when neither the plain nor the starred form is found.
            if (string.IsNullOrEmpty(modelName))
            {
                return null;
            }

            string name = "";
            if (modelName.StartsWith('*'))
            {
                name = modelName.Substring(1);
            }
            else
            {
                name = modelName;
            }

            string value = null;
            if (ModelList.ContainsKey(name))
            {
                value = ModelList[name];
            }
            else if (ModelList.ContainsKey("*" + name))
            {
                value = ModelList["*" + name];
            }


            return value;
        }

        // Retrieves a value from the cached dictionary (asynchronous version)
        internal static async Task<string> GetModelPropertiesAsync(string modelName, bool refresh, System.Threading.CancellationTokenSource cts)
        {

            // Checked before any work, so an already cancelled source yields null even for a known
            // model, and cts must not be null. Nothing is awaited, so the task completes
            // synchronously with the result GetModelProperties would give.
            if (cts.IsCancellationRequested)
            {
                return null;
            }

            if (ModelListFile == null)
            {
                Initialize();
            }

            if (string.IsNullOrEmpty(modelName))
            {
                return null;
            }


            string name = "";
            if (modelName.StartsWith('*'))
            {
                name = modelName.Substring(1);
            }
            else
            {
                name = modelName;
            }

            string value = null;
            if (ModelList.ContainsKey(name))
            {
                value = ModelList[name];
            }
            else if (ModelList.ContainsKey("*" + name))
            {
                value = ModelList["*" + name];
            }
            return value;
        }

        // Retrieves a value from the cached dictionary by direct key (no * prefix check)
        internal static string GetValue(string key)
        {
            if (ModelListFile == null)
            {
                Initialize();
            }

            // The key is used as given with no '*' stripped, and it must not be null because
            // Dictionary.ContainsKey throws on a null key. The starred form is tried second, so
            // GetValue("gpt") also finds "*gpt".
            if (ModelList.ContainsKey(key))
            {
                return ModelList[key];
            }
            else if (ModelList.ContainsKey("*" + key))
            {
                return ModelList["*" + key];
            }

            return null;
        }

        // Sets a value in the cached dictionary by direct key (no * prefix check)
        internal static bool SetValue(string key, string value)
        {
            if (ModelListFile == null)
            {
                Initialize();
            }

            // Updates the plain key if present, else the starred key, so writing to the default
            // keeps its '*'. Only when neither exists is a new entry added under key exactly as
            // given.
            if (ModelList.ContainsKey(key))
            {
                ModelList[key] = value;
            }
            else if (ModelList.ContainsKey("*" + key))
            {
                ModelList["*" + key] = value;
            }
            else
            {
                ModelList.Add(key, value);
            }

            // The whole table is written back on every call, and the method returns true in every
            // case.
            raldaDex.AeqqVB(ModelListFile, ModelList);
            return true;
        }

        // Sets properties for a model using a dictionary of parameters
        internal static string SetModelProperties(string modelName, Dictionary<string, string> parameters)
        {
            if (ModelListFile == null)
            {
                Initialize();
            }

            // modelName must not be null, because unlike the lookup methods this one has no null
            // check before StartsWith.
            string name = "";
            if (modelName.StartsWith('*'))
            {
                name = modelName.Substring(1);
            }
            else
            {
                name = modelName;
            }

            string value = null;
            // Only the parameter stored under raldaDex.g[1] is used. Its text goes through
            // raldaDex.EncryptString and the result replaces the model's value. Without that
            // parameter nothing changes and null is returned.
            if (parameters.ContainsKey(raldaDex.g[1]))
            {

                value = raldaDex.EncryptString(parameters[raldaDex.g[1]]);
                if (ModelList.ContainsKey(name))
                {
                    ModelList[name] = value;
                }
                else if (ModelList.ContainsKey("*" + name))
                {
                    ModelList["*" + name] = value;
                }
                else
                {
                    // New entries keep modelName exactly as passed, so "*x" is added already
                    // starred and is then made the default below.
                    ModelList.Add(modelName, value);
                }
            }

            // A starred name is handed to SetDefaultModel, which both moves the '*' and saves. Any
            // other name is saved here. Either path saves even when no parameter was applied.
            if (modelName.StartsWith('*'))
            {
                SetDefaultModel(modelName);
            }
            else
            {
                raldaDex.AeqqVB(ModelListFile, ModelList);
            }


            return value;
        }

        // Deletes the cached properties/default values of the AI model
        internal static bool DeleteModel(string modelName)
        {
            if (ModelListFile == null)
            {
                Initialize();
            }

            string name = "";
            if (modelName.StartsWith('*'))
            {
                name = modelName.Substring(1);
            }
            else
            {
                name = modelName;
            }

            var found = false;
            // Builds a new table holding everything except the plain and starred forms of name and
            // any name+suffix keys. Blank or whitespace-only keys are dropped as well.
            Dictionary<string, string> newList = new Dictionary<string, string>();
            foreach (var key in ModelList.Keys)
            {

                if (!string.IsNullOrWhiteSpace(key))
                {
                    if (key == "*" + name)
                    {
                        // found becomes true only for the plain or starred form; removing only a
                        // suffixed entry leaves it false.
                        found = true;
                        continue;
                    }
                    else if (key == name)
                    {
                        found = true;
                        continue;
                    }
                    else
                    {
                        bool isSuffixed = false;
                        foreach (var suffix in ExcludedSuffixes)
                        {
                            if (key == name + suffix)
                            {
                                isSuffixed = true;
                                break;
                            }
                        }

                        if (!isSuffixed)
                        {
                            if (!newList.ContainsKey(key))
                            {
                                newList.Add(key, ModelList[key]);
                            }
                        }
                    }
                }
            }
            // The rebuilt table is saved even when nothing matched. Deleting the default leaves no
            // starred key until GetDefaultModel picks a new one.
            ModelList = newList;
            raldaDex.AeqqVB(ModelListFile, ModelList);
            return found;
        }

        // Returns the default model name (stored with a '*' prefix)
        internal static string GetDefaultModel()
        {
            if (ModelListFile == null)
            {
                Initialize();
            }

            // Returns the first starred key met while enumerating, without its '*'. If several
            // keys carry a '*', which one wins depends on the dictionary's enumeration order.
            foreach (var key in ModelList.Keys)
            {
                if (key.StartsWith('*'))
                {
                    return key.Substring(1);
                }
            }
            // If no default is marked, set the first one as default
            List<string> names = GetModelNames();
            // Reached only when no key is starred, so names holds plain keys. The first in sorted
            // order is marked and saved through SetDefaultModel. An empty table gives null.
            if (names.Count > 0)
            {
                SetDefaultModel(names[0]);
                return names[0];
            }
            return null;
        }

        // Sets the specified model as the default model for AI calls
        // Keeps the properties of the new default and removes the '*' from all other models
        internal static bool SetDefaultModel(string modelName)
        {
            if (ModelListFile == null)
            {
                Initialize();
            }

            string name = "";
            if (modelName.StartsWith('*'))
            {
                name = modelName.Substring(1);
            }
            else
            {
                name = modelName;
            }

            var found = false;
            // The rebuilt table holds the target under "*"+name with its old value, every other
            // starred key with its '*' removed, and all other keys unchanged, while blank keys are
            // dropped. Example: {"a":"1","*b":"2"} with "a" becomes {"*a":"1","b":"2"}.
            Dictionary<string, string> New_AIModelList = new Dictionary<string, string>();
            foreach (var key in ModelList.Keys)
            {

                if (!string.IsNullOrWhiteSpace(key))
                {
                    if (key == "*" + name)
                    {
                        found = true;
                        // The ContainsKey guards keep the first entry met when two keys collapse
                        // to one, for example when both "x" and "*x" exist; the later value is
                        // discarded.
                        if (!New_AIModelList.ContainsKey("*" + name))
                        {
                            New_AIModelList.Add(key, ModelList[key]);
                        }
                    }
                    else if (key == name)
                    {
                        found = true;
                        if (!New_AIModelList.ContainsKey("*" + name))
                        {
                            New_AIModelList.Add("*" + name, ModelList[key]);
                        }
                    }
                    else if (key.StartsWith('*'))
                    {
                        if (!New_AIModelList.ContainsKey(key.Substring(1)))
                        {
                            New_AIModelList.Add(key.Substring(1), ModelList[key]);
                        }
                    }
                    else
                    {
                        if (!New_AIModelList.ContainsKey(key))
                        {
                            New_AIModelList.Add(key, ModelList[key]);
                        }
                    }
                }
            }
            // Saved even when name was not found. In that case no key is starred afterwards and
            // false is returned.
            ModelList = New_AIModelList;
            raldaDex.AeqqVB(ModelListFile, ModelList);
            return found;
        }
    }
}
