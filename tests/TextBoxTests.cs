/*
 * Drives RenteRoTextBox in a shown form by sending key messages and moving the focus. The tests
 * cover the numeric key filter, formatting on leave and stripping on enter. They also cover the
 * must-input check and how AutoSkip and AllowParking pass the focus on.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LorvoTro;
using Xunit;

// Mono's Windows Forms shares one X connection and one focus among the tests: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorvoTro.Tests
{
    public class TextBoxTests
    {
        /// <summary>Types into the box through its window messages, as the keyboard does.</summary>
        private class Box : RenteRoTextBox
        {
            /// <summary>
            /// Sends each key as two messages straight into WndProc, the second carrying the
            /// upper-cased character; reading Handle creates the window if needed, and the box need
            /// not have the focus.
            /// </summary>
            public void Press(string keys)
            {
                foreach (char key in keys)
                {
                    Message m = Message.Create(Handle, 0x0102, (IntPtr)key, IntPtr.Zero);
                    WndProc(ref m);
                    m = Message.Create(Handle, 0x0101, (IntPtr)char.ToUpper(key), IntPtr.Zero);
                    WndProc(ref m);
                }
            }
        }

        private static Form Show(params Control[] controls)
        {
            // Controls are stacked 30 pixels apart and the first gets the focus; disposing the
            // returned form in the caller's using disposes them too.
            var form = new Form();
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].Top = 30 * i;
                form.Controls.Add(controls[i]);
            }
            form.Show();
            Enter(controls[0]);
            return form;
        }

        private static void Enter(Control control)
        {
            control.Focus();
            // DoEvents lets the queued focus messages, and with them the Leave and Validating
            // handlers, run before the test asserts.
            Application.DoEvents();
        }

        private static Box Numeric(int maxLength)
        {
            return new Box { Type = RenteRoTextBox.TextBoxType.Numeric, MaxLength = maxLength };
        }

        [Fact]
        public void ABlankMustInputBoxKeepsTheFocus()
        {
            var box = new Box { MustInput = true };
            var next = new Box();
            // Reads the private ErrorProvider by reflection; renaming the field makes GetField
            // return null and this line throw.
            var errors = (ErrorProvider)typeof(RenteRoTextBox).GetField("_errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            using (Show(box, next))
            {
                // Leaving a blank must-input box is expected to fail, keeping the focus and
                // setting an error text; after one key the move succeeds and the error is cleared.
                Enter(next);
                Assert.True(box.Focused);
                Assert.NotEqual("", errors.GetError(box));
                box.Press("a");
                Enter(next);
                Assert.True(next.Focused);
                Assert.Equal("", errors.GetError(box));
            }
        }

        [Fact]
        public void TheNumericKeyFilter()
        {
            Box box = Numeric(5), unsigned = Numeric(5);
            box.NegativePrefix = '(';
            unsigned.Negative = false;
            using (Show(box, unsigned))
            {
                // The letters and the second minus are dropped, since a sign only goes first; a
                // typed '-' is still taken with NegativePrefix set to '('.
                box.Press("-1a\u0432-2");
                Assert.Equal("-12", box.Text);
                box.Text = "";
                // A minus after digits is refused and digits stop at MaxLength 5.
                box.Press("12-34567");
                Assert.Equal("12345", box.Text);
                box.Text = "";
                // The sign does not use up a digit: five digits still fit after it.
                box.Press("-1234567");
                Assert.Equal("-12345", box.Text);
                Enter(unsigned);
                // Negative false refuses the minus.
                unsigned.Press("-12x");
                Assert.Equal("12", unsigned.Text);
            }
        }

        [Fact]
        public void LeavingANumericBoxFormatsItAndEnteringStripsIt()
        {
            // Under a German culture the grouping is still expected to be commas.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            var negative = new Box { Type = RenteRoTextBox.TextBoxType.Numeric, Commas = true, NegativePrefix = '(', NegativeSuffix = ')' };
            Box positive = Numeric(5), zero = Numeric(3), padded = Numeric(5);
            positive.PositivePrefix = '+';
            positive.PositiveSuffix = '.';
            positive.PadFill = '*';
            zero.ZeroFill = '0';
            padded.Commas = true;
            padded.PadFill = '0';
            using (Show(negative, positive, zero, padded))
            {
                negative.Press("-1234567");
                positive.Text = "123";
                // Entering positive leaves negative, which then shows grouped digits between its
                // prefix and suffix.
                Enter(positive);
                Assert.Equal("(1,234,567)", negative.Text);
                Enter(zero);
                // Three digits padded with '*' to five, between '+' and '.'.
                Assert.Equal("+***123.", positive.Text);
                Enter(negative);
                Assert.Equal("0000", zero.Text);
                // Entering strips the formatting back to the typed text and selects all of it.
                Assert.Equal("-1234567", negative.Text);
                Assert.Equal(negative.Text.Length, negative.SelectionLength);
                Enter(zero);
                // An empty ZeroFill box shows fill characters when left and goes back to empty
                // when entered.
                Assert.Equal("", zero.Text);
                Enter(padded);
                padded.Press("1000");
                Enter(zero);
                // Grouping and '0' padding combine on leave; entering strips them again.
                Assert.Equal("001,000", padded.Text);
                Enter(padded);
                Assert.Equal("1000", padded.Text);
            }
        }

        [Fact]
        public void AllowParkingFalseAndAutoSkipPassTheFocusOn()
        {
            var skip = new Box { AutoSkip = true, MaxLength = 2 };
            // AllowParking false together with MustInput is expected to end with MustInput off, as
            // the assert below checks.
            var parked = new Box { AllowParking = false, MustInput = true, Type = RenteRoTextBox.TextBoxType.Numeric, PositivePrefix = '+', Text = "1" };
            var last = new Box();
            using (Show(skip, parked, last))
            {
                // The test expects skip, once full at MaxLength 2, to move the focus on, and
                // parked to pass it straight to last.
                skip.Press("123");
                Assert.True(last.Focused);
                Assert.False(parked.MustInput);
                Enter(parked);
                // A direct Enter is expected to leave parked's text in its formatted "+1" form.
                Assert.Equal("+1", parked.Text);
            }
            // As the last control there is no next one, and the focus stays.
            Exception error = null;
            // Exceptions thrown in UI event handlers during these focus moves are recorded here
            // instead of surfacing; the handler is removed before the assert so it does not
            // outlive the test.
            ThreadExceptionEventHandler record = (sender, e) => error = e.Exception;
            Application.ThreadException += record;
            var lastParked = new Box { AllowParking = false };
            var lastSkip = new Box { AutoSkip = true, MaxLength = 2 };
            using (Show(lastParked))
            {
                Assert.True(lastParked.Focused);
            }
            using (Show(lastSkip))
            {
                lastSkip.Press("123");
                Assert.True(lastSkip.Focused);
            }
            Application.ThreadException -= record;
            Assert.Null(error);
        }

        [Fact]
        public void NegativeKeepsExactlyOneSignSlot()
        {
            Box box = Numeric(5);
            box.Negative = false;
            box.Negative = true;
            // Setting MaxLength to its own value must give 5 back, so toggling Negative off and on
            // has added no second sign slot.
            box.MaxLength = box.MaxLength;
            Assert.Equal(5, box.MaxLength);
            using (Show(box))
            {
                // One minus plus five digits: the sign slot holds exactly one character.
                box.Press("-1234567");
                Assert.Equal("-12345", box.Text);
            }
        }
    }
}
