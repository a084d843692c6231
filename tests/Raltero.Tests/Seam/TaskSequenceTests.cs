/*
 * Checks the orchestration task sequences and the ticker using small hand-written tasks. Tasks
 * append their names to a shared log when they run, so the order they ran in can be asserted. A
 * task either completes during Execute or holds until Finish is called. Predecessors passed to
 * AddTask make up a dependency graph, and a sequence completes once every branch of it has.
 */
using System;
using System.Collections.Generic;
using Frame.Orchestration;
using Xunit;

namespace Raltero.Tests.Seam
{
    public class TaskSequenceTests
    {
        class StepTask : ITask
        {
            /// <summary>
            /// Starting with an empty handler means the event can be raised even when nothing is
            /// subscribed.
            /// </summary>
            public event Action<ITask> Completed = t => { };
            readonly List<string> _log;
            readonly string _name;
            public bool Hold;
            public StepTask(List<string> log, string name, bool hold = false) { _log = log; _name = name; Hold = hold; }
            /// <summary>
            /// Logs first, then completes at once unless it is held.
            /// </summary>
            public void Execute() { _log.Add(_name); if (!Hold) Completed(this); }
            public void Finish() => Completed(this);
        }

        /// <summary>
        /// Starts held; Abort marks it aborted and completes it, so the sequence can move on.
        /// </summary>
        class AbortableStep : StepTask, IAbortable
        {
            public bool Aborted;
            public AbortableStep(List<string> log, string name) : base(log, name, true) { }
            public void Abort() { Aborted = true; Finish(); }
        }

        /// <summary>
        /// A condition whose result the test can switch between runs.
        /// </summary>
        class Flag : ICondition
        {
            public bool Value;
            public bool isMet() => Value;
        }

        [Fact]
        public void Tasks_run_after_their_predecessor_and_the_sequence_completes_when_every_branch_has()
        {
            var log = new List<string>();
            var sequence = new TaskSequence();
            var a = new StepTask(log, "a");
            var b = new StepTask(log, "b", hold: true);
            var c = new StepTask(log, "c");
            var d = new StepTask(log, "d");
            sequence.AddTask(a);
            sequence.AddTask(b, a);
            sequence.AddTask(c, a);
            // Graph: b and c follow a, and d follows c.
            sequence.AddTask(d, c);
            var completed = 0;
            sequence.Completed += s => completed++;

            sequence.Execute();

            // b is started but held, while c and d still run, so one held branch does not block
            // another.
            Assert.Equal(new[] { "a", "b", "c", "d" }, log);
            // The sequence waits for the held b, so it has not completed.
            Assert.Equal(0, completed);
            Assert.Contains(b, sequence.GetRunningTasks());
            b.Finish();
            // Finishing b ends the last open branch and completes the sequence once.
            Assert.Equal(1, completed);
            Assert.Equal(4, sequence.GetExecutedTasks().Count);
        }

        [Fact]
        public void Abort_ends_abortable_tasks_skips_abortable_successors_and_runs_the_on_abort_task()
        {
            var log = new List<string>();
            var sequence = new TaskSequence();
            var waiting = new AbortableStep(log, "waiting");
            var skipped = new AbortableStep(log, "skipped");
            var always = new StepTask(log, "always");
            var onAbort = new StepTask(log, "onAbort");
            sequence.AddTask(waiting);
            sequence.AddTask(skipped, waiting);
            sequence.AddTask(always, waiting);
            sequence.ExecuteOnAbort(onAbort);
            var completed = false;
            sequence.Completed += s => completed = true;

            sequence.Execute();
            // Abort runs while waiting is still in progress, since it holds.
            sequence.Abort();

            Assert.True(waiting.Aborted);
            // skipped never started, so it was neither aborted nor logged.
            Assert.False(skipped.Aborted);
            // The successor that cannot be aborted still runs after the aborted task, and then the
            // on-abort task runs.
            Assert.Equal(new[] { "waiting", "always", "onAbort" }, log);
            Assert.True(completed);
        }

        [Fact]
        public void A_task_whose_condition_fails_is_skipped_but_its_successors_run()
        {
            var log = new List<string>();
            var sequence = new ConditionalTaskSequence();
            var gated = new StepTask(log, "gated");
            var next = new StepTask(log, "next");
            var flag = new Flag { Value = false };
            // gated runs only if its condition is met.
            sequence.AddTask(gated, flag);
            sequence.AddTask(next, gated);

            sequence.Execute();
            Assert.Equal(new[] { "next" }, log);
            // A skipped task is not counted as executed, yet next, which follows it, ran.
            Assert.DoesNotContain(gated, sequence.GetExecutedTasks());

            flag.Value = true;
            log.Clear();
            // The same sequence runs again and checks the condition anew.
            sequence.Execute();
            Assert.Equal(new[] { "gated", "next" }, log);
        }

        [Fact]
        public void A_ticker_handler_that_unsubscribes_itself_leaves_the_later_handlers_ticked()
        {
            var ticker = new Frame.Utils.Ticker();
            var ticks = new List<string>();
            Action<float> once = null;
            // The handler removes itself while it is being invoked.
            once = dt => { ticks.Add("once"); ticker.SecondsTicked -= once; };
            ticker.SecondsTicked += once;
            ticker.SecondsTicked += dt => ticks.Add("every");

            ticker.Tick();
            ticker.Tick();

            // Trace: the first tick gives once and every; the second gives only every, so removing
            // a handler mid-tick leaves the later ones called.
            Assert.Equal(new[] { "once", "every", "every" }, ticks);
        }
    }
}
