/*
 * Runs the real Main form end to end. Each test body is queued onto one shared STA thread, where
 * it shows the form, fills the search box, starts a search by click or by Enter, and pumps
 * messages until a ResultForm opens. Each result tree is flattened to text by Describe and
 * compared with the expected string. A WinForms timer ticks inside the modal loop to read and
 * close any message box. Every body ends by closing leftover ResultForms, so the next test's
 * WaitForResult can't pick up a stale one.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CoreMixMethod.Tests
{
    /// <summary>
    /// Drives the real Main form, created as Program creates it, through its own text box and
    /// button on a UI thread of its own, and reads the ResultForm that it opens.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// The exact text a failed search shows. It is used in the assertions and also to find the
        /// matching private string field inside the message box.
        /// </summary>
        const string NotFound = "아이템을 찾을 수 없습니다.";

        [Fact]
        public void Start_BuildsTableLoadsIconAndShowsTitle()
        {
            OnUiThread(() =>
            {
                using (var main = new Main())
                {
                    main.Show();
                    Assert.Equal("믹스법 검색 프로그램", main.Text);
                    Assert.NotNull(main.Icon);
                    Assert.Equal("검색", main.Controls["searchButton"].Text);
                }
            });
        }

        [Fact]
        public void Search_ClickOpensTitledBoldTree()
        {
            OnUiThread(() =>
            {
                using (var main = new Main())
                {
                    main.Show();
                    main.Controls["searchTextBox"].Text = "바키르";
                    ((Button)main.Controls["searchButton"]).PerformClick();
                    // This runs before any message is pumped, so the label must be made visible
                    // inside the click handler itself, while the tree only shows up later.
                    Assert.True(main.Controls["label_Loading"].Visible);

                    var result = WaitForResult();
                    Assert.False(main.Controls["label_Loading"].Visible);
                    Assert.Equal("바키르", result.Text);
                    // In Describe's format, "바키르 O[드라코 O, 데빌코 O]" is a root whose two children are
                    // both leaves.
                    Assert.Equal("바키르 O[드라코 O, 데빌코 O]", Describe(Tree(result).Nodes[0]));
                    Assert.True(Tree(result).Font.Bold);
                    Assert.Equal(10f, Tree(result).Font.Size);
                }
            });
        }

        [Fact]
        public void Search_EnterInTextBoxOpensTree()
        {
            OnUiThread(() =>
            {
                using (var main = new Main())
                {
                    main.Show();
                    var textBox = main.Controls["searchTextBox"];
                    textBox.Text = "바키르";
                    // OnKeyPress is protected, so reflection raises KeyPress with '\r' to act like
                    // Enter without real keyboard input.
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(textBox, new object[] { new KeyPressEventArgs('\r') });

                    var result = WaitForResult();
                    Assert.Equal("바키르 O[드라코 O, 데빌코 O]", Describe(Tree(result).Nodes[0]));
                }
            });
        }

        [Fact]
        public void Search_UnknownOrEmptyNameShowsMessageAndNoResult()
        {
            OnUiThread(() =>
            {
                using (var main = new Main())
                {
                    main.Show();
                    // The second query holds only a space and a tab. It must fail just like an
                    // unknown name.
                    foreach (var query in new[] { "없는이름", " \t" })
                    {
                        main.Controls["searchTextBox"].Text = query;
                        Assert.Equal(NotFound, ClickAndCloseMessage(main));
                        // Pumps pending messages so that a ResultForm created late would exist
                        // before the emptiness check.
                        Application.DoEvents();
                        Assert.Empty(Application.OpenForms.OfType<ResultForm>());
                    }
                }
            });
        }

        [Fact]
        public void Search_TreeRules()
        {
            OnUiThread(() =>
            {
                using (var main = new Main())
                {
                    main.Show();

                    // Spaces and tabs are stripped; "(1)" is stripped for the lookup only.
                    var result = Search(main, "\t실버 란샤 ");
                    Assert.Equal("실버란샤", result.Text);
                    var root = Tree(result).Nodes[0];
                    Assert.Equal("실버란샤 O", root.Text);
                    // The "(1)" suffix stays in the node text, yet the entry is still found and
                    // expanded, as its child shows.
                    Assert.Equal("로얄배틀(1) O", root.Nodes[0].Text);
                    Assert.Equal("배틀드래곤 O", root.Nodes[0].Nodes[0].Text);
                    Assert.Equal("가메라카(1) O", root.Nodes[1].Text);
                    result.Close();

                    // "-" gives no node.
                    result = Search(main, "드라코");
                    Assert.Equal("드라코 O", Describe(Tree(result).Nodes[0]));
                    result.Close();

                    // An ingredient with no entry is a leaf with an empty drop label.
                    result = Search(main, "고대드라코");
                    root = Tree(result).Nodes[0];
                    // The trailing space is the empty drop label that follows the name.
                    Assert.Equal("폭주Dna결정체(드래곤)10 ", root.Nodes[0].Text);
                    Assert.Empty(root.Nodes[0].Nodes);
                    Assert.Equal("풀어진쇠고랑10, 쇠고랑열쇠10 ", root.Nodes[1].Text);
                    result.Close();

                    // A recipe that names itself ends: the second 더스티모스 is not expanded.
                    result = Search(main, "더스티모스");
                    var selfNode = Tree(result).Nodes[0].Nodes[1];
                    Assert.Equal("더스티모스(1) O", selfNode.Text);
                    Assert.Empty(selfNode.Nodes);
                }
            });
        }

        /// <summary>
        /// Asserts that no message box appeared, then waits for the tree window.
        /// </summary>
        static ResultForm Search(Main main, string query)
        {
            main.Controls["searchTextBox"].Text = query;
            Assert.Null(ClickAndCloseMessage(main));
            return WaitForResult();
        }

        static ResultForm WaitForResult()
        {
            // The test already runs on the UI thread, so DoEvents must drive the form here. The 10
            // ms sleep keeps the loop from spinning, and after 20 seconds the test fails with
            // TimeoutException.
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (DateTime.UtcNow < deadline)
            {
                Application.DoEvents();
                var result = Application.OpenForms.OfType<ResultForm>().FirstOrDefault();
                if (result != null)
                    return result;
                Thread.Sleep(10);
            }
            throw new TimeoutException("no ResultForm opened");
        }

        /// <summary>
        /// Clicks 검색 while a timer waits for the modal message box, reads its text and closes it;
        /// null when no message box opened.
        /// </summary>
        static string ClickAndCloseMessage(Main main)
        {
            // Stays null if the timer never finds a box, because a successful search opens no
            // modal window.
            string message = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // The click handler blocks in the message box's modal loop, and that loop still
                // dispatches this tick, which is how the box can be read while PerformClick has
                // not yet returned.
                timer.Tick += (s, e) =>
                {
                    // Any open form other than main and a ResultForm counts as the message box.
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != main && !(f is ResultForm));
                    if (box == null)
                        return;
                    timer.Stop();
                    // Prefers a private string field equal to NotFound. If none matches, it falls
                    // back to the box's caption.
                    message = box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(f => f.FieldType == typeof(string))
                        .Select(f => (string)f.GetValue(box))
                        .FirstOrDefault(text => text == NotFound) ?? box.Text;
                    box.Close();
                };
                // Started before the click, so the timer is already running when the modal box
                // blocks.
                timer.Start();
                ((Button)main.Controls["searchButton"]).PerformClick();
            }
            return message;
        }

        /// <summary>
        /// Single throws unless the result window holds exactly one TreeView.
        /// </summary>
        static TreeView Tree(ResultForm result) => result.Controls.OfType<TreeView>().Single();

        /// <summary>
        /// Recurses over the children. For example, a leaf gives just its text, and a parent with
        /// two leaves gives "P[A, B]".
        /// </summary>
        static string Describe(TreeNode node) =>
            node.Nodes.Count == 0
                ? node.Text
                : node.Text + "[" + string.Join(", ", node.Nodes.Cast<TreeNode>().Select(Describe)) + "]";

        // Mono's WindowsFormsSynchronizationContext marshals through one control made on the first
        // thread that used it, so every test runs on this same, long-lived UI thread.
        static readonly BlockingCollection<Action> UiWork = StartUiThread();

        /// <summary>
        /// Builds the queue and a background STA thread that runs queued actions one at a time,
        /// forever. Because it is a background thread, it does not keep the test host alive.
        /// </summary>
        static BlockingCollection<Action> StartUiThread()
        {
            var work = new BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                // Installed before any form is made, so async continuations in the form come back
                // to this thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var action in work.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            // Must be set before Start. WinForms needs STA for its modal dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return work;
        }

        static void OnUiThread(Action body)
        {
            // Captures the failure on the UI thread, so it can be rethrown on the test thread with
            // its original stack.
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                UiWork.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally
                    {
                        // ToList takes a copy first, because closing forms changes OpenForms
                        // during the loop.
                        foreach (var result in Application.OpenForms.OfType<ResultForm>().ToList())
                            result.Close();
                        done.Set();
                    }
                });
                // Blocks the test thread until the body and its cleanup have both finished.
                done.Wait();
            }
            error?.Throw();
        }
    }
}
