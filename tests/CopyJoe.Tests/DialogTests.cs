/*
 * Tests the job-naming dialogs by driving them from timers while they are shown modally on an STA
 * thread. TryNames arms an Answer handler before calling ShowDialog, which blocks. On each tick
 * inside the modal loop, that handler types each name, clicks OK and records the text of any
 * message box the click raises. The tests then check which names gave which messages and what the
 * dialog kept.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using static CopyJoe.Tests.Helpers;

namespace CopyJoe.Tests
{
    public class DialogTests
    {
        // Tries each name with OK and returns the messages shown; the dialog stays open until a name is taken.
        private static List<string> TryNames(Form dialog, params string[] names)
        {
            List<string> messages = new List<string>();
            // The handler is armed before ShowDialog, because ShowDialog does not return until the
            // dialog closes; the timer's tick runs inside its modal loop.
            Answer(f => f == dialog, f =>
            {
                foreach (string name in names)
                {
                    Field<TextBox>(f, "txtJobName").Text = name;
                    // Armed before each click, so a message box raised by that click is answered
                    // with OK and its text added to messages; a name that is taken raises none.
                    AnswerMessage(DialogResult.OK, messages);
                    Field<Button>(f, "btnOK").PerformClick();
                    // Pumps pending messages between names, so each click is handled before the
                    // next name is typed.
                    Application.DoEvents();
                }
            });
            dialog.ShowDialog();
            return messages;
        }

        [Fact]
        public void JobDialogRefusesAnEmptyNameAndOneAnotherJobHas()
        {
            OnUiThread(() =>
            {
                JobSettingsForm dialog = new JobSettingsForm(null, "New job", Table(Job("1", "taken", "/a", "/b")));
                dialog.NewID = 2;
                // " " is refused as empty even though it holds a space, and "taken" matches the
                // one row's name, so exactly two messages come before "free" is taken.
                Assert.Equal(new[] { "Enter a job name.", "Another job already has this name." }, TryNames(dialog, " ", "taken", "free"));
                Assert.True(dialog.IsOKPressed);
                Assert.Equal("free", dialog.JobName);
            });
        }

        [Fact]
        public void JobDialogCancelLeavesIsOkPressedFalse()
        {
            OnUiThread(() =>
            {
                JobSettingsForm dialog = new JobSettingsForm(null, "New job", Table(Job("1", "taken", "/a", "/b")));
                Answer(f => f == dialog, f => Field<Button>(f, "btnCancel").PerformClick());
                dialog.ShowDialog();
                Assert.False(dialog.IsOKPressed);
            });
        }

        [Fact]
        public void RenameRefusesAnEmptyNameAndOneAnotherJobHasButKeepsItsOwn()
        {
            OnUiThread(() =>
            {
                // The table holds the dialog's own name "mine" and another job's "taken".
                Form_RenameJob dialog = new Form_RenameJob("mine", Table(Job("1", "mine", "/a", "/b"), Job("2", "taken", "/c", "/d")));
                // "mine" is accepted even though a row has it, because it is the name being
                // renamed.
                Assert.Equal(new[] { "Enter a job name.", "Another job already has this name." }, TryNames(dialog, "", "taken", "mine"));
                Assert.True(dialog.pressOK);
            });
        }
    }
}
