/*
 * Keeps the sync index as a list of keyed project lookups and resolves a container path to its
 * SyncIndexProject, creating or re-keying entries as needed.
 */
using System.Collections.Generic;
using System.Linq;

namespace Talnelia._360Sync.WindowsSync
{
    /// <summary>
    /// A key/value pair whose Value starts as a new T, so it is never null until replaced.
    /// </summary>
    public class IndexLookup<T> where T : new()
    {
        public string Key { get; set; }
        public T Value { get; set; }

        public IndexLookup()
        {
            Value = new T();
        }

    }

    public partial class SyncIndex
    {
        public List<IndexLookup<SyncIndexProject>> Projects;
        public string FilePath { get; set; }
        public string MarkAsHidden { get; set; }

        public SyncIndex()
        {
            Projects = new List<IndexLookup<SyncIndexProject>>();
        }

        /// <summary>
        /// Tries an exact key match first. Failing that, it takes an entry keyed only by project
        /// and library and re-keys it to the full key. Otherwise it adds a new empty project.
        /// </summary>
        internal SyncIndexProject GetOrAddProject(string containerPath)
        {
            string projectName;
            string libName;
            string path;

            SplitProperties(containerPath, out projectName, out libName, out path);

            // For project P, library L and path A, the key is P\L\A and the fallback key is P\L.
            string projectKey = projectName + "\\" + libName + "\\" + path;

            var projectPath = projectName + "\\" + libName;

            // Each stored key goes through ToScopedCase before comparison, while projectKey is
            // compared as built.
            var indexProject = Projects.FirstOrDefault(c => c.Key?.ToScopedCase() == projectKey);
            if (indexProject == null)
            {
                indexProject = Projects.FirstOrDefault(c => c.Key?.ToScopedCase() == projectPath);
                //Consume the index project by Adding subfolder as project.
                if (indexProject != null)
                {
                    //Create a new Project for the existing projects
                    var stock = new IndexLookup<SyncIndexProject>();
                    stock.Key = projectKey;
                    // The new entry shares the old entry's Value, so returning indexProject.Value
                    // after the old entry is removed still gives that project.
                    stock.Value = indexProject.Value;
                    Projects.Add(stock);
                    Projects.Remove(indexProject);
                }
            }

            //if the mediator stock-project failed to exist, create a new one
            if(indexProject == null)
            {
                var stock = new IndexLookup<SyncIndexProject>();
                stock.Key = projectKey;
                stock.Value = new SyncIndexProject();
                Projects.Add(stock);
                indexProject = stock;
            }
            
            return indexProject.Value;
        }
    }
    }
