// Stand-in for the ADISRA SmartView runtime's Kernel and Graphics assemblies, which cannot be had
// here: only the members that the screen script and the example call, written from those calls.
// Tags live in one tag table in memory; windows and buttons are plain objects with no screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Kernel.C2 { }
namespace Kernel.Device.Link { }
namespace Kernel.Alarm { }
namespace Kernel.Archive { }
namespace Kernel.Report { }
namespace Kernel.SystemComponent { }
namespace Kernel.Object.Link { }
namespace Kernel.Tag.Link { }
namespace Kernel.Misc { }
namespace Kernel.IPC.Link { }

namespace Kernel.Logic
{
    // The interface the runtime loads screen scripts by.
    public interface IDocumentLogic
    {
    }

    // The sender of script events.
    public interface ILogicalUnit
    {
    }

    public delegate void ScreenTagChangingHandler(string screenTag);

    public delegate void ScreenTagChangedHandler(string screenTag);
}

namespace Kernel.Tag
{
    // The property of a tag that the runtime subscribes to.
    public interface ITagProperty
    {
    }

    // A tag's value: a number, a caption string or any other value.
    public class ScriptVar
    {
        private readonly object m_Value;

        public ScriptVar(object value)
        {
            m_Value = value;
        }

        public static explicit operator double(ScriptVar var)
        {
            return Convert.ToDouble(var.m_Value, CultureInfo.InvariantCulture);
        }

        public static explicit operator ScriptVar(double value)
        {
            return new ScriptVar(value);
        }

        public override string ToString()
        {
            return Convert.ToString(m_Value, CultureInfo.InvariantCulture);
        }
    }

    // A runtime tag; the stand-in's tag is itself the property the runtime subscribes to.
    public class ScriptTagWrapper : ITagProperty
    {
        internal static readonly Dictionary<string, ScriptTagWrapper> Table = new Dictionary<string, ScriptTagWrapper>();

        public static readonly ScriptTagWrapper Default = new ScriptTagWrapper("", new ScriptVar(null));

        public ScriptTagWrapper(string name, ScriptVar value)
        {
            _Name = name;
            Value = value;
            Table[name.Split('/').Last()] = this;
        }

        public string _Name { get; private set; }

        public ScriptVar Value { get; set; }

        public ITagProperty GetSubscribedProperty()
        {
            return this;
        }
    }

    public static class ScreenTagItem
    {
        // Evaluates "TagName" (its value) or "TagName.Member" against the tag table; an unknown tag or member throws.
        public static object NormalizeRuntimeCall(string expr)
        {
            string[] parts = (expr.Contains('.') ? expr : expr + ".Value").Split('.');
            object result = ScriptTagWrapper.Table[parts[0]];
            for (int i = 1; i < parts.Length; i++)
            {
                result = result.GetType().GetProperty(parts[i]).GetValue(result);
            }
            return result;
        }
    }
}

namespace Kernel.AppClient
{
    public static class RunServiceClientHelper
    {
        // The service clients the runtime was asked to run, in order.
        public static readonly List<string> Requested = new List<string>();

        public static void RunServiceClient(string name)
        {
            Requested.Add(name);
        }
    }
}

namespace Graphics
{
    // A screen's window; the stand-in has no screen, so its window commands change nothing.
    public class IGWindow
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public double Left { get; set; }

        public double Top { get; set; }

        public string Title { get; set; }

        public void Maximize()
        {
        }

        public void Minimize()
        {
        }

        public void Restore()
        {
        }

        public void Close()
        {
        }

        public void Print(string title)
        {
        }
    }

    // A screen document: its window and its graphic objects by name.
    public class IGDocumentWrapper
    {
        private readonly IGWindow m_Window;
        private readonly Dictionary<string, object> m_Objects = new Dictionary<string, object>();

        public IGDocumentWrapper(IGWindow window)
        {
            m_Window = window;
        }

        public void Add(string name, object graphicObject)
        {
            m_Objects[name] = graphicObject;
        }

        public IGWindow getWindow()
        {
            return m_Window;
        }

        public object getScriptGraphicObjectByName(string name)
        {
            object graphicObject;
            m_Objects.TryGetValue(name, out graphicObject);
            return graphicObject;
        }
    }
}

namespace Graphics.Objects.ScriptObjects
{
    public interface IButton : Kernel.Logic.ILogicalUnit
    {
        void Dispose();
    }

    public class Button : IButton
    {
        public bool Disposed { get; private set; }

        public void Dispose()
        {
            Disposed = true;
        }
    }
}
