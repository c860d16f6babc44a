// Stand-in for the TaskScheduler library (Microsoft.Win32.TaskScheduler), which drives the Windows
// Task Scheduler service: here a task folder is a folder under the setting TaskSchedulerRoot (app
// settings or environment; else <local application data>/TaskScheduler), and a task is an XML
// file <task name>.xml in it holding its definition. Nothing runs the tasks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using IOPath = System.IO.Path;

namespace Microsoft.Win32.TaskScheduler
{
    [Flags]
    public enum DaysOfTheWeek : short { Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64, AllDays = 127 }
    public enum TaskCreation { CreateOrUpdate = 6 }
    public enum TaskInstancesPolicy { Queue = 1, IgnoreNew = 2 }
    public enum TaskLogonType { Password = 1, S4U = 2, InteractiveToken = 3 }
    public enum TaskTriggerType { Weekly = 3 }
    public enum TaskState { }
    public enum TaskPrincipalPrivilege { }

    public class ExecAction
    {
        public string Path { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
    }

    public class ActionCollection : IEnumerable<ExecAction>
    {
        readonly List<ExecAction> actions = new List<ExecAction>();

        public TAction Add<TAction>(TAction action) where TAction : ExecAction { actions.Add(action); return action; }
        public ExecAction Add(string path, string arguments = null, string workingDirectory = null) =>
            Add(new ExecAction { Path = path, Arguments = arguments, WorkingDirectory = workingDirectory });
        public void Clear() => actions.Clear();
        public IEnumerator<ExecAction> GetEnumerator() => actions.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RepetitionPattern
    {
        public TimeSpan Duration { get; set; }
        public TimeSpan Interval { get; set; }
    }

    public abstract class Trigger
    {
        internal Trigger(TaskTriggerType type) { TriggerType = type; }

        public DateTime StartBoundary { get; set; } = DateTime.Now;
        public RepetitionPattern Repetition { get; } = new RepetitionPattern();
        public TaskTriggerType TriggerType { get; }
    }

    public class WeeklyTrigger : Trigger
    {
        public WeeklyTrigger(DaysOfTheWeek daysOfWeek = DaysOfTheWeek.Sunday, short weeksInterval = 1) : base(TaskTriggerType.Weekly) { DaysOfWeek = daysOfWeek; }

        public DaysOfTheWeek DaysOfWeek { get; set; }
    }

    public class TriggerCollection : IEnumerable<Trigger>
    {
        readonly List<Trigger> triggers = new List<Trigger>();

        public TTrigger Add<TTrigger>(TTrigger unboundTrigger) where TTrigger : Trigger { triggers.Add(unboundTrigger); return unboundTrigger; }
        public void Clear() => triggers.Clear();
        public IEnumerator<Trigger> GetEnumerator() => triggers.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TaskSettings
    {
        public bool AllowDemandStart { get; set; } = true;
        public bool DisallowStartIfOnBatteries { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public TaskInstancesPolicy MultipleInstances { get; set; } = TaskInstancesPolicy.IgnoreNew;
        public bool StartWhenAvailable { get; set; }
        public bool StopIfGoingOnBatteries { get; set; } = true;
    }

    public class TaskPrincipal
    {
        public string UserId { get; set; }
        public TaskLogonType LogonType { get; set; } = TaskLogonType.InteractiveToken;
    }

    public class TaskDefinition
    {
        public ActionCollection Actions { get; } = new ActionCollection();
        public TriggerCollection Triggers { get; } = new TriggerCollection();
        public TaskSettings Settings { get; } = new TaskSettings();
        public TaskPrincipal Principal { get; } = new TaskPrincipal();

        internal XElement ToXml(bool enabled) => new XElement("Task", new XAttribute("Enabled", enabled), Write("Principal", Principal), Write("Settings", Settings),
            Actions.Select(a => Write("Exec", a)), Triggers.OfType<WeeklyTrigger>().Select(t => Write("Weekly", t, Write("Repetition", t.Repetition))));

        internal static TaskDefinition FromXml(XElement task)
        {
            var definition = new TaskDefinition();
            Read(task.Element("Principal"), definition.Principal);
            Read(task.Element("Settings"), definition.Settings);
            foreach (var action in task.Elements("Exec")) definition.Actions.Add(Read(action, new ExecAction()));
            foreach (var trigger in task.Elements("Weekly")) Read(trigger.Element("Repetition"), definition.Triggers.Add(Read(trigger, new WeeklyTrigger())).Repetition);
            return definition;
        }

        // Each settable plain property becomes an attribute; a null value is left out.
        static XElement Write(string name, object item, params object[] children) => new XElement(name, item.GetType().GetProperties().Where(p => p.CanWrite)
            .Select(p => p.GetValue(item) is object value ? new XAttribute(p.Name, Convert.ToString(value, CultureInfo.InvariantCulture)) : null), children);

        static T Read<T>(XElement element, T item)
        {
            foreach (var attribute in element.Attributes())
            {
                var property = item.GetType().GetProperty(attribute.Name.LocalName);
                var type = property.PropertyType;
                property.SetValue(item, type.IsEnum ? Enum.Parse(type, attribute.Value) : type == typeof(TimeSpan) ? TimeSpan.Parse(attribute.Value, CultureInfo.InvariantCulture)
                    : Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture));
            }
            return item;
        }
    }

    public class Task
    {
        readonly string file;
        bool enabled;

        internal Task(TaskFolder folder, string name)
        {
            Name = name;
            Path = folder.FolderPath.TrimEnd('\\') + "\\" + name;
            file = folder.TaskFile(name);
            var task = XElement.Load(file);
            enabled = (bool)task.Attribute("Enabled");
            Definition = TaskDefinition.FromXml(task);
        }

        public string Name { get; }
        public string Path { get; }
        public TaskDefinition Definition { get; }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; Definition.ToXml(enabled).Save(file); }
        }
    }

    public class TaskCollection : IEnumerable<Task>
    {
        readonly List<Task> tasks;
        internal TaskCollection(IEnumerable<Task> tasks) { this.tasks = tasks.ToList(); }

        public IEnumerator<Task> GetEnumerator() => tasks.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TaskFolderCollection
    {
        readonly TaskFolder parent;
        internal TaskFolderCollection(TaskFolder parent) { this.parent = parent; }

        public bool Exists(string path) => Directory.Exists(parent.Sub(path).Dir);
        public TaskFolder this[string path] => Exists(path) ? parent.Sub(path) : throw new DirectoryNotFoundException(path);
    }

    public class TaskFolder
    {
        internal readonly string Dir, FolderPath;

        internal TaskFolder(TaskService service, string dir, string folderPath) { TaskService = service; Dir = dir; FolderPath = folderPath; }

        public TaskService TaskService { get; }
        public TaskCollection Tasks => new TaskCollection(Directory.GetFiles(Dir, "*.xml").Select(f => new Task(this, IOPath.GetFileNameWithoutExtension(f))));
        public IEnumerable<Task> AllTasks => Tasks.Concat(Directory.GetDirectories(Dir).SelectMany(d => Sub(IOPath.GetFileName(d)).AllTasks));
        public TaskFolderCollection SubFolders => new TaskFolderCollection(this);

        internal TaskFolder Sub(string path) => new TaskFolder(TaskService, IOPath.Combine(Dir, path.Trim('\\').Replace('\\', IOPath.DirectorySeparatorChar)), FolderPath.TrimEnd('\\') + "\\" + path.Trim('\\'));
        internal string TaskFile(string name) => IOPath.Combine(Dir, name + ".xml");

        public TaskFolder CreateFolder(string subFolderName, string sddlForm = null, bool exceptionOnExists = true)
        {
            var folder = Sub(subFolderName);
            if (exceptionOnExists && Directory.Exists(folder.Dir)) throw new IOException("The task folder " + folder.FolderPath + " already exists.");
            Directory.CreateDirectory(folder.Dir);
            return folder;
        }

        /// <summary>Saves the definition under the name, run as the given user and logon type; the password is not kept.</summary>
        public Task RegisterTaskDefinition(string path, TaskDefinition definition, TaskCreation createType, string userId, string password = null,
            TaskLogonType logonType = TaskLogonType.S4U, string sddl = null)
        {
            definition.Principal.UserId = userId;
            definition.Principal.LogonType = logonType;
            definition.ToXml(definition.Settings.Enabled).Save(TaskFile(path));
            return new Task(this, path);
        }

        public void DeleteTask(string name, bool exceptionOnNotExists = true)
        {
            if (File.Exists(TaskFile(name))) File.Delete(TaskFile(name));
            else if (exceptionOnNotExists) throw new FileNotFoundException("The task " + name + " does not exist.", TaskFile(name));
        }
    }

    public class TaskService
    {
        public TaskService()
        {
            var root = ConfigurationManager.AppSettings["TaskSchedulerRoot"] ?? Environment.GetEnvironmentVariable("TaskSchedulerRoot")
                ?? IOPath.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TaskScheduler");
            RootFolder = new TaskFolder(this, Directory.CreateDirectory(root).FullName, "\\");
        }

        public TaskFolder RootFolder { get; }
        public TaskDefinition NewTask() => new TaskDefinition();
    }
}
