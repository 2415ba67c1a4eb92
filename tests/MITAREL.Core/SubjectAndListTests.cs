/*
 * Unit tests of the core reactive and collection types. They cover the behavior subject and the
 * plain subject, the concurrent observable list's Synchronize and ReplaceWith, property-change
 * observables on NotifyPropertyChanged, and SubscribeTask. That last helper cancels a running job
 * when a new value comes and starts the next job only once the first has finished. Each test
 * subscribes before acting and then checks the values or events it collected.
 */
using System.Collections.Specialized;
using MITAREL.Core.Abstractions.Subjects;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Core.Collections.Concurrent;
using MITAREL.Core.Extensions;

namespace Tests.MITAREL.Core;

public class SubjectAndListTests
{
    [Fact]
    public void Behavior_subject_replays_its_latest_value_to_new_observers()
    {
        var subject = new MitarelBehaviorSubject<int>(1);
        // The constructor value 1 is replaced before anyone subscribes, so the new observer is
        // replayed only 2, then gets 3.
        subject.OnNext(2);

        var seen = new List<int>();
        using var subscription = subject.Subscribe(seen.Add);
        subject.OnNext(3);

        Assert.Equal(new[] { 2, 3 }, seen);
        Assert.Equal(3, subject.Value);
    }

    [Fact]
    public void Plain_subject_gives_only_later_values()
    {
        var subject = new MitarelSubject<int>();
        // A value sent before the subscription is lost for that observer.
        subject.OnNext(1);

        var seen = new List<int>();
        using var subscription = subject.Subscribe(seen.Add);
        subject.OnNext(2);

        Assert.Equal(new[] { 2 }, seen);
    }

    [Fact]
    public void Disposed_behavior_subject_falls_back_to_its_default_and_ignores_values()
    {
        var subject = new MitarelBehaviorSubject<string>("default");
        subject.OnNext("set");
        // After Dispose, Value goes back to the constructor default "default". The "set" value is
        // dropped and the later "late" is ignored.
        subject.Dispose();
        subject.OnNext("late");

        Assert.Equal("default", subject.Value);
    }

    [Fact]
    public void Synchronize_brings_the_list_to_the_target_order()
    {
        var list = new ConcurrentObservableList<string>(new[] { "a", "b", "c" });
        var actions = new List<NotifyCollectionChangedAction>();
        list.CollectionChanged += (_, args) => actions.Add(args.Action);

        // From a, b, c to c, a, d: b is removed, d is added and the order changes. The test checks
        // only that some Remove and some Add events were raised, not their exact sequence.
        list.Synchronize(new[] { "c", "a", "d" });

        Assert.Equal(new[] { "c", "a", "d" }, list);
        Assert.Contains(NotifyCollectionChangedAction.Remove, actions);
        Assert.Contains(NotifyCollectionChangedAction.Add, actions);
    }

    [Fact]
    public void ReplaceWith_resets_once()
    {
        // The collection initializer adds before the handler is attached, so those adds are not
        // recorded.
        var list = new ConcurrentObservableList<int> { 1, 2 };
        var actions = new List<NotifyCollectionChangedAction>();
        list.CollectionChanged += (_, args) => actions.Add(args.Action);

        list.ReplaceWith(new[] { 3 });

        Assert.Equal(new[] { 3 }, list);
        // The whole replacement raises exactly one Reset and no separate Remove or Add events.
        Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, actions);
    }

    private sealed class Person : NotifyPropertyChanged
    {
        private string _name = string.Empty;
        private int _age;

        /// <summary>
        /// SetProperty stores the value and raises the change only when the value differs, as the
        /// test below shows.
        /// </summary>
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        public int Age { get => _age; set => SetProperty(ref _age, value); }
    }

    [Fact]
    public void Property_changes_are_told_only_for_the_named_property_and_only_when_the_value_changes()
    {
        var person = new Person();
        var nameChanges = 0;
        var allChanges = 0;
        // The named observable reports only Name. The other reports every property.
        using var named = person.GetPropertyChangedObservable(nameof(Person.Name)).Subscribe(_ => nameChanges++);
        using var all = person.GetPropertyChangedObservable().Subscribe(_ => allChanges++);

        person.Name = "Ada";
        // Setting the same name again raises nothing, so Name counts 1 and all properties count 2
        // together with Age.
        person.Name = "Ada";
        person.Age = 36;

        Assert.Equal(1, nameChanges);
        Assert.Equal(2, allChanges);
    }

    [Fact]
    public async Task A_new_value_cancels_the_running_job_and_its_own_job_starts_once_that_one_has_ended()
    {
        var values = new System.Reactive.Subjects.Subject<int>();
        var firstMayEnd = new TaskCompletionSource();
        var secondStarted = new TaskCompletionSource();
        var log = new List<string>();
        // The job for 1 blocks until firstMayEnd is set. The job for 2 marks secondStarted. The
        // log is locked because jobs can run on other threads.
        using var jobs = values.SubscribeTask(async (value, token) =>
        {
            lock (log) log.Add($"start {value}");
            if (value == 1)
            {
                await firstMayEnd.Task;
                lock (log) log.Add($"end 1, cancelled: {token.IsCancellationRequested}");
            }
            else
            {
                secondStarted.SetResult();
            }
        });

        values.OnNext(1);
        values.OnNext(2);
        // Right after OnNext(2), only job 1 has started: job 2 waits for it to end.
        lock (log) Assert.Equal(["start 1"], log);

        firstMayEnd.SetResult();
        await secondStarted.Task.WaitAsync(TimeSpan.FromSeconds(5));
        // Job 1 sees its token cancelled when it ends, and only then does job 2 start.
        lock (log) Assert.Equal(["start 1", "end 1, cancelled: True", "start 2"], log);
    }
}
