/*
 * Checks the Red_Green_MomentaryBtn_01 screen script through its screen tags: stepping fValue
 * while Button2 is held, the sLabel caption, binding with change reports, "#" value reads, startup
 * and disposal. xUnit makes a new screen for each test, but the tag table and the list of
 * requested service clients are static and shared by every test, so each test uses tag names of
 * its own.
 */
using System.Collections.Generic;
using Graphics;
using Graphics.Objects.ScriptObjects;
using Kernel.AppClient;
using Kernel.Logic;
using Kernel.Tag;
using SmartView.CustomLogic;
using Xunit;

namespace Custom_Script_SmartView_en.Tests
{
    public class ScreenTests
    {
        private readonly Red_Green_MomentaryBtn_01 m_Screen = new Red_Green_MomentaryBtn_01();

        /// <summary>
        /// Creating the tag also puts it in the shared tag table under the last segment of its
        /// name, e.g. "StepValue" for "Tags/StepValue".
        /// </summary>
        private ScriptTagWrapper Bind(string screenTag, string tagName, object value)
        {
            ScriptTagWrapper tag = new ScriptTagWrapper(tagName, new ScriptVar(value));
            m_Screen.setScreenTag(screenTag, tag);
            return tag;
        }

        [Fact]
        public void Button2HeldStepsFValueWithinMinAndMax()
        {
            ScriptTagWrapper value = Bind("fValue", "Tags/StepValue", 1.0);
            ScriptTagWrapper increment = Bind("fIncrement", "Tags/StepIncrement", 2.0);
            ScriptTagWrapper min = Bind("fMin", "Tags/StepMin", 0.0);
            ScriptTagWrapper max = Bind("fMax", "Tags/StepMax", 5.0);

            m_Screen.Button2_MouseWhile(null);
            Assert.Equal(3.0, (double)value.Value);
            m_Screen.Button2_MouseWhile(null);
            Assert.Equal(5.0, (double)value.Value);
            // The step from 5 to 7 would pass max 5, so fValue is expected to stay 5.
            m_Screen.Button2_MouseWhile(null);
            Assert.Equal(5.0, (double)value.Value);

            increment.Value = (ScriptVar)(-3.0);
            m_Screen.Button2_MouseWhile(null);
            Assert.Equal(2.0, (double)value.Value);
            // 2 - 3 = -1 is below min 0, and the expected value is 2, not 0: a step that would
            // leave the range is dropped, not clamped.
            m_Screen.Button2_MouseWhile(null);
            Assert.Equal(2.0, (double)value.Value);

            Assert.Equal(new ITagProperty[] { value.GetSubscribedProperty(), increment.GetSubscribedProperty(),
                min.GetSubscribedProperty(), max.GetSubscribedProperty() },
                m_Screen.GetScreenTags3de9b908_78b5_4666_b85a_7b912bcf83e9());
        }

        [Fact]
        public void CaptionComesFromSLabel()
        {
            Bind("sLabel", "Tags/CaptionOne", "Fill");
            Assert.Equal("Fill", m_Screen.Func____f9157e9a_b5b2_4124_a1d3_2d81944bcc7f(null).ToString());

            // Binding sLabel to another tag replaces the first: the caption and the tag list are
            // expected to follow only the new one.
            ScriptTagWrapper other = Bind("sLabel", "Tags/CaptionTwo", "Drain");
            Assert.Equal("Drain", m_Screen.Func____f9157e9a_b5b2_4124_a1d3_2d81944bcc7f(null).ToString());
            Assert.Equal(new ITagProperty[] { other.GetSubscribedProperty() },
                m_Screen.GetScreenTagsf9157e9a_b5b2_4124_a1d3_2d81944bcc7f());
        }

        [Fact]
        public void ScreenTagsAreBoundByNameAndReportTheirChanges()
        {
            List<string> calls = new List<string>();
            ScreenTagChangingHandler changing = delegate (string screenTag) { calls.Add("changing " + screenTag); };
            ScreenTagChangedHandler changed = delegate (string screenTag) { calls.Add("changed " + screenTag); };
            // Each handler is registered twice, yet the expected calls hold one report of each
            // kind per binding.
            m_Screen.RegisterOnScreenTagChanging(changing);
            m_Screen.RegisterOnScreenTagChanging(changing);
            m_Screen.RegisterOnScreenTagChanged(changed);
            m_Screen.RegisterOnScreenTagChanged(changed);

            // Names are matched without regard to case, and reports carry the screen's own
            // spelling "fMin".
            ScriptTagWrapper tag = Bind("fmin", "Tags/BindMin", 0.0);
            Assert.Same(tag, m_Screen.getScreenTag("FMIN"));
            Assert.Equal(new[] { "changing fMin", "changed fMin" }, calls);

            // Binding a new wrapper with the name of the tag already bound is expected to keep the
            // first tag and report nothing.
            Bind("FMin", "Tags/BindMin", 1.0);
            Assert.Same(tag, m_Screen.getScreenTag("fMin"));
            Assert.Equal(2, calls.Count);

            m_Screen.UnregisterOnScreenTagChanging(changing);
            m_Screen.UnregisterOnScreenTagChanged(changed);
            Bind("fMax", "Tags/BindMax", 1.0);
            Assert.Equal(2, calls.Count);

            Assert.Null(m_Screen.getScreenTag("fNone"));
        }

        [Fact]
        public void ScreenTagValueIsReadThroughTheBoundTag()
        {
            Bind("fValue", "Tags/ReadValue", 4.5);
            Bind("sLabel", "Tags/ReadLabel", "Fill");

            // A plain "#name" yields the tag's ScriptVar, and "#name.Member" reads that member of
            // the tag, such as _Name.
            Assert.Equal(4.5, (double)(ScriptVar)m_Screen.getScreenTagValue("#fValue"));
            Assert.Equal("Fill", m_Screen.getScreenTagValue("#sLabel.Value").ToString());
            Assert.Equal("Tags/ReadLabel", m_Screen.getScreenTagValue("#sLabel._Name"));
            Assert.Null(m_Screen.getScreenTagValue("#fNone"));
        }

        [Fact]
        public void StartupRunsTheStartupServiceClient()
        {
            m_Screen.Startup(null);
            Assert.Contains("Startup", RunServiceClientHelper.Requested);
        }

        [Fact]
        public void ScreenTakesButton2FromItsDocumentAndDisposesIt()
        {
            Button button2 = new Button();
            IGDocumentWrapper document = new IGDocumentWrapper(new IGWindow());
            document.Add("Button2", button2);
            m_Screen.Document = document;

            // The screen is expected to find Button2 in its document by name and dispose it.
            m_Screen.Dispose();
            Assert.True(button2.Disposed);
        }
    }
}
