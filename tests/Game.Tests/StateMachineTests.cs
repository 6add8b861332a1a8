/*
 * Checks the switch order of ZS_StateMachineController with Recorder states that log their enter
 * and exit into a shared list.
 */
using System.Collections.Generic;
using Xunit;

public class StateMachineTests
{
    /// <summary>
    /// A state that only names itself and logs its enter and exit.
    /// </summary>
    class Recorder : ZS_STATE_MACHINE
    {
        readonly string name; readonly List<string> log;
        public Recorder(string name, List<string> log) { this.name = name; this.log = log; }
        public override string StateMachineName() { return name; }
        public override void StateMachineEnter() { log.Add("enter " + name); }
        public override void StateMachineExit() { log.Add("exit " + name); }
    }

    [Fact]
    public void ActiveStateEntersTheNewStateThenLeavesTheOldOne()
    {
        var log = new List<string>();
        var machines = new ZS_StateMachineController();
        machines.StateMachineRegister(new Recorder("home", log));
        machines.StateMachineRegister(new Recorder("play", log));
        machines.ActiveState("home");
        machines.ActiveState("play");
        // An unregistered name changes nothing: no entry follows "exit home", and play is never
        // exited. Activating play logs its enter before home's exit.
        machines.ActiveState("nowhere");
        Assert.Equal(new[] { "enter home", "enter play", "exit home" }, log);
    }
}
