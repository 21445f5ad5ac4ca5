// Does the SmartView runtime's part for the screen Red_Green_MomentaryBtn_01, and no more:
// makes its document, binds its screen tags, opens it, holds Button2 and closes it.
// Arguments: value increment min max caption ticks.
using System;
using System.Globalization;
using Graphics;
using Graphics.Objects.ScriptObjects;
using Kernel.AppClient;
using Kernel.Tag;
using SmartView.CustomLogic;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // The button is kept in a local so its Disposed flag can be read after the screen is
            // disposed.
            Button button2 = new Button();
            IGDocumentWrapper document = new IGDocumentWrapper(new IGWindow());
            // The document's object lookup is a case-sensitive dictionary, so the button is found
            // only under exactly "Button2".
            document.Add("Button2", button2);
            Red_Green_MomentaryBtn_01 screen = new Red_Green_MomentaryBtn_01();
            screen.Document = document;

            // Registered before the bindings below so each binding's change report reaches it; the
            // handler reads the tag back to print its full name.
            screen.RegisterOnScreenTagChanged(delegate (string screenTag)
            {
                Console.WriteLine(screenTag + " bound to " + screen.getScreenTag(screenTag)._Name);
            });
            string[] screenTags = { "fValue", "fIncrement", "fMin", "fMax", "sLabel" };
            string[] tagNames = { "Tags/Level", "Tags/Step", "Tags/Low", "Tags/High", "Tags/Caption" };
            // The first four arguments are numbers and the fifth is the caption string; fewer than
            // six arguments throws IndexOutOfRangeException.
            for (int i = 0; i < 4; i++)
            {
                // Invariant culture makes "2.5" parse the same on any machine.
                double number = double.Parse(args[i], CultureInfo.InvariantCulture);
                screen.setScreenTag(screenTags[i], new ScriptTagWrapper(tagNames[i], (ScriptVar)number));
            }
            screen.setScreenTag(screenTags[4], new ScriptTagWrapper(tagNames[4], new ScriptVar(args[4])));

            screen.Startup(null);
            Console.WriteLine("service clients asked for: " + string.Join(", ", RunServiceClientHelper.Requested));
            Console.WriteLine("Button2 caption: "
                + screen.Func____f9157e9a_b5b2_4124_a1d3_2d81944bcc7f(screen.GetScreenTagsf9157e9a_b5b2_4124_a1d3_2d81944bcc7f()));

            int ticks = int.Parse(args[5], CultureInfo.InvariantCulture);
            // With value 1, increment 2, min 0, max 5 and three ticks, the tests expect 3, 5, 5;
            // zero ticks skips the loop.
            for (int tick = 1; tick <= ticks; tick++)
            {
                screen.Button2_MouseWhile(button2);
                Console.WriteLine("tick " + tick + ": fValue = " + screen.getScreenTagValue("#fValue"));
            }

            screen.Dispose();
            Console.WriteLine("Button2 disposed: " + button2.Disposed);
        }
    }
}
