/*
 * Drives a screen whose button, while held, steps a bound numeric screen tag by an increment and
 * keeps the result within bound min and max tags; the screen also shows a label tag. The host
 * assigns Document to cache the window and the button, and binds screen tags by name through
 * setScreenTag. Each binding change raises a changing event and then a changed event, and
 * listeners register for these through the Register methods. The GUID-suffixed methods supply the
 * tag dependencies and the label expression for the screen. The window reference is static, so
 * every instance of this class shares it.
 */
using Graphics;
using System;
using Kernel;
using System.Linq;
using Kernel.C2;
using Kernel.Tag;
using Kernel.Device;
using Kernel.Alarm;
using Kernel.Archive;
using Kernel.Report;
using Graphics.Objects.ScriptObjects;
using Kernel.SystemComponent;
using Kernel.Logic;
using Kernel.AppClient;
using Kernel.Object.Link;
using Kernel.Device.Link;
using Kernel.Tag.Link;
using Kernel.Misc;
using Kernel.IPC.Link;

namespace SmartView.CustomLogic
{
    public class Red_Green_MomentaryBtn_01 : IDocumentLogic
    {
        /// <summary>
        /// Set by the Document setter and cleared by Dispose; the window helpers below dereference
        /// it directly, so they throw NullReferenceException when it is null.
        /// </summary>
        private static IGWindow m_oWindow = null;
        private static bool IsRunningWeb = false;
        /// <summary>
        /// Write-only: caches the host window and looks up the graphic named "Button2", casting it
        /// to IButton.
        /// </summary>
        public IGDocumentWrapper Document
        {
            set
            {
                m_oWindow = value.getWindow();
                m_Button2 = (IButton)value.getScriptGraphicObjectByName("Button2");
            }
        }
        private static IGWindow Window
        {
            get
            {
                return m_oWindow;
            }
        }
        /// <summary>
        /// Width, Height, Left, Top and Title read and write the cached window directly and hold no
        /// state of their own.
        /// </summary>
        private static double Width
        {
            get
            {
                return m_oWindow.Width;
            }
            set
            {
                m_oWindow.Width = value;
            }
        }
        private static double Height
        {
            get
            {
                return m_oWindow.Height;
            }
            set
            {
                m_oWindow.Height = value;
            }
        }
        private static double Left
        {
            get
            {
                return m_oWindow.Left;
            }
            set
            {
                m_oWindow.Left = value;

            }
        }
        private static double Top
        {
            get
            {
                return m_oWindow.Top;
            }
            set
            {
                m_oWindow.Top = value;

            }
        }
        private static string Title
        {
            get
            {
                return m_oWindow.Title;
            }
            set
            {
                m_oWindow.Title = value;
            }
        }
        /// <summary>
        /// These window commands forward to the cached window and need Document to have been set
        /// first.
        /// </summary>
        private static void Maximize()
        {
            m_oWindow.Maximize();
        }
        private static void Minimize()
        {
            m_oWindow.Minimize();
        }
        private static void Restore()
        {
            m_oWindow.Restore();
        }
        private static void Close()
        {
            m_oWindow.Close();
        }
        private static void Print(string title)
        {
            m_oWindow.Print(title);
        }
        /// <summary>
        /// Per-instance button, unlike the static window; Dispose releases it.
        /// </summary>
        private IButton m_Button2 = null;
        private IButton Button2
        {
            get
            {
                return m_Button2;
            }
        }
        /// <summary>
        /// Each screen tag starts as ScriptTagWrapper.Default. The setter replaces it only when the
        /// new wrapper's _Name differs, so rebinding a tag with the same name raises no events.
        /// </summary>
        ScriptTagWrapper m_fValue = ScriptTagWrapper.Default;
        private ScriptTagWrapper fValue
        {
            get
            {
                return m_fValue;
            }
            set
            {
                if (m_fValue._Name != value._Name)
                {
                    // Listeners hear the screen-tag name before and after the swap, so they can
                    // unsubscribe from the old tag and subscribe to the new one.
                    this.OnScreenTagChanging("fValue");
                    m_fValue = value;
                    this.OnScreenTagChanged("fValue");
                }
            }
        }
        ScriptTagWrapper m_fIncrement = ScriptTagWrapper.Default;
        private ScriptTagWrapper fIncrement
        {
            get
            {
                return m_fIncrement;
            }
            set
            {
                if (m_fIncrement._Name != value._Name)
                {
                    this.OnScreenTagChanging("fIncrement");
                    m_fIncrement = value;
                    this.OnScreenTagChanged("fIncrement");
                }
            }
        }
        ScriptTagWrapper m_fMin = ScriptTagWrapper.Default;
        private ScriptTagWrapper fMin
        {
            get
            {
                return m_fMin;
            }
            set
            {
                if (m_fMin._Name != value._Name)
                {
                    this.OnScreenTagChanging("fMin");
                    m_fMin = value;
                    this.OnScreenTagChanged("fMin");
                }
            }
        }
        ScriptTagWrapper m_fMax = ScriptTagWrapper.Default;
        private ScriptTagWrapper fMax
        {
            get
            {
                return m_fMax;
            }
            set
            {
                if (m_fMax._Name != value._Name)
                {
                    this.OnScreenTagChanging("fMax");
                    m_fMax = value;
                    this.OnScreenTagChanged("fMax");
                }
            }
        }
        ScriptTagWrapper m_sLabel = ScriptTagWrapper.Default;
        private ScriptTagWrapper sLabel
        {
            get
            {
                return m_sLabel;
            }
            set
            {
                if (m_sLabel._Name != value._Name)
                {
                    this.OnScreenTagChanging("sLabel");
                    m_sLabel = value;
                    this.OnScreenTagChanged("sLabel");
                }
            }
        }
        /// <summary>
        /// Matching ignores case because the name is upper-cased, so "fvalue" binds fValue. Unknown
        /// names are ignored without error.
        /// </summary>
        public void setScreenTag(string varName, ScriptTagWrapper tag)
        {
            switch (varName.ToUpper())
            {
                case "FVALUE":
                    {
                        this.fValue = tag;
                        break;
                    }
                case "FINCREMENT":
                    {
                        this.fIncrement = tag;
                        break;
                    }
                case "FMIN":
                    {
                        this.fMin = tag;
                        break;
                    }
                case "FMAX":
                    {
                        this.fMax = tag;
                        break;
                    }
                case "SLABEL":
                    {
                        this.sLabel = tag;
                        break;
                    }
            }
        }
        /// <summary>
        /// Returns null for an unknown name, which makes the caller in getScreenTagValue fail and
        /// return null.
        /// </summary>
        public ScriptTagWrapper getScreenTag(string varName)
        {
            switch (varName.ToUpper())
            {
                case "FVALUE":
                    {
                        return this.fValue;
                    }
                case "FINCREMENT":
                    {
                        return this.fIncrement;
                    }
                case "FMIN":
                    {
                        return this.fMin;
                    }
                case "FMAX":
                    {
                        return this.fMax;
                    }
                case "SLABEL":
                    {
                        return this.sLabel;
                    }
                default:
                    {
                        return null;
                    }
            }
        }
        /// <summary>
        /// Splits the expression on '.' and removes every '#' from the first segment, which names
        /// the screen tag. It keeps only the part of the bound tag's _Name after the last '/' and
        /// appends the remaining segments. For example, "#fValue.Quality" with a tag named
        /// "Area/Pump1" becomes "Pump1.Quality" before normalization. Any exception returns null.
        /// </summary>
        public object getScreenTagValue(string screenTagExpr)
        {
            try
            {
                string[] screenTagArr = new string[] { screenTagExpr };
                if (screenTagExpr.Contains('.'))
                {
                    screenTagArr = screenTagExpr.Split('.');
                }
                string exprByTagName = getScreenTag(screenTagArr[0].Replace("#", ""))._Name.Split('/').Last();
                if (screenTagArr.Length > 1)
                {
                    for (int i = 1; i < screenTagArr.Length; i++)
                    {
                        exprByTagName = exprByTagName + "." + screenTagArr[i];
                    }
                }
                return ScreenTagItem.NormalizeRuntimeCall(exprByTagName);
            }
            catch { }
            return null;
        }
        public event ScreenTagChangingHandler ScreenTagChanging;
        /// <summary>
        /// Removes any existing subscription with the same method and target before adding, so
        /// repeated registration leaves the handler attached once.
        /// </summary>
        public void RegisterOnScreenTagChanging(ScreenTagChangingHandler handler)
        {
            if (ScreenTagChanging == null)
            {
                ScreenTagChanging += handler;
            }
            else
            {
                this.UnregisterOnScreenTagChanging(handler);
                ScreenTagChanging += handler;
            }
        }
        public void UnregisterOnScreenTagChanging(ScreenTagChangingHandler handler)
        {
            if (ScreenTagChanging != null)
            {
                // GetInvocationList returns an array built before the loop, so removing entries
                // inside the loop does not change what is iterated. Comparing Method and Target
                // matches separate delegate instances that wrap the same method on the same
                // object.
                foreach (var i in ScreenTagChanging.GetInvocationList())
                {
                    if (i.Method == handler.Method
                        && i.Target == handler.Target)
                    {
                        ScreenTagChanging -= (ScreenTagChangingHandler)i;
                    }
                }
            }
        }
        /// <summary>
        /// Raised only when there are subscribers, since invoking a null event would throw.
        /// </summary>
        private void OnScreenTagChanging(string screenTag)
        {
            if (ScreenTagChanging != null)
            {
                ScreenTagChanging(screenTag);
            }
        }
        public event ScreenTagChangedHandler ScreenTagChanged;
        /// <summary>
        /// Same de-duplication as RegisterOnScreenTagChanging, applied to the changed event.
        /// </summary>
        public void RegisterOnScreenTagChanged(ScreenTagChangedHandler handler)
        {
            if (ScreenTagChanged == null)
            {
                ScreenTagChanged += handler;
            }
            else
            {
                this.UnregisterOnScreenTagChanged(handler);
                ScreenTagChanged += handler;
            }
        }
        public void UnregisterOnScreenTagChanged(ScreenTagChangedHandler handler)
        {
            if (ScreenTagChanged != null)
            {
                foreach (var i in ScreenTagChanged.GetInvocationList())
                {
                    if (i.Method == handler.Method
                        && i.Target == handler.Target)
                    {
                        ScreenTagChanged -= (ScreenTagChangedHandler)i;
                    }
                }
            }
        }
        private void OnScreenTagChanged(string screenTag)
        {
            if (ScreenTagChanged != null)
            {
                ScreenTagChanged(screenTag);
            }
        }
        /// <summary>
        /// Clearing the static window affects every instance of this class, not only the one being
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            if (Button2 != null)
            {
                Button2.Dispose();
            }
            m_oWindow = null;
        }
        /// <summary>
        /// Runs while Button2 is held. Each call adds the increment to the current value and writes
        /// it back only if the result lies inside the inclusive range from min to max. There is no
        /// clamping: with value 9, increment 2 and max 10, the sum of 11 is rejected and the value
        /// stays 9. A negative increment steps the value down toward min in the same way.
        /// </summary>
        public void Button2_MouseWhile(ILogicalUnit sender)
        {
            double dValue = (double)fValue.Value;
            double dIncrement = (double)fIncrement.Value;
            double dNewValue = dValue + dIncrement;
            double dMin = (double)fMin.Value;
            double dMax = (double)fMax.Value;
            if (dNewValue >= dMin && dNewValue <= dMax)
            {
                fValue.Value = (ScriptVar)dNewValue;
            }
        }
        /// <summary>
        /// This expression reads no plain tags, only screen tags.
        /// </summary>
        public ITagProperty[] GetTags3de9b908_78b5_4666_b85a_7b912bcf83e9()
        {
            return new ITagProperty[0];
        }
        /// <summary>
        /// Lists the four numeric screen tags that Button2_MouseWhile reads. An exception stops the
        /// filling part-way, and the empty slots stay null; for example, a failure on fMin leaves
        /// both fMin and fMax null.
        /// </summary>
        public ITagProperty[] GetScreenTags3de9b908_78b5_4666_b85a_7b912bcf83e9()
        {
            ITagProperty[] tagDependencies = new ITagProperty[4];
            try
            {
                tagDependencies[0] = fValue.GetSubscribedProperty();
                tagDependencies[1] = fIncrement.GetSubscribedProperty();
                tagDependencies[2] = fMin.GetSubscribedProperty();
                tagDependencies[3] = fMax.GetSubscribedProperty();
            }
            catch { }
            return tagDependencies;
        }
        /// <summary>
        /// The label's displayed text is the bound sLabel tag's value; the parameter is not used.
        /// </summary>
        public object  Func____f9157e9a_b5b2_4124_a1d3_2d81944bcc7f(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            return  sLabel.Value;
        }
        public ITagProperty[] GetTagsf9157e9a_b5b2_4124_a1d3_2d81944bcc7f()
        {
            return new ITagProperty[0];
        }
        /// <summary>
        /// The label's only dependency is sLabel. Unlike the four-tag list, there is no try block
        /// here, so an exception from GetSubscribedProperty reaches the caller.
        /// </summary>
        public ITagProperty[] GetScreenTagsf9157e9a_b5b2_4124_a1d3_2d81944bcc7f()
        {
            ITagProperty[] tagDependencies = new ITagProperty[1];
            tagDependencies[0] = sLabel.GetSubscribedProperty();
            return tagDependencies;
        }
        /// <summary>
        /// Passes the literal "Startup" to RunServiceClient when the screen starts.
        /// </summary>
        public void Startup(ILogicalUnit sender)
        {
            RunServiceClientHelper.RunServiceClient("Startup");
        }
        /// <summary>
        /// Nothing is initialised here; the window and the button come from the Document setter.
        /// </summary>
        public Red_Green_MomentaryBtn_01()
        {
            
        }
        
    }
}
