using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SequenceRules {
	[Fact]
	public void EnterRunsOnceThenLoopUntilTimeOrExit() {
		List<string> seen = new List<string>();
		Sequence seq = new Sequence();
		seq.Add(new SeqEvent { Time = 0.09f, Enter = () => seen.Add("enter"), Loop = () => seen.Add("loop"), Exit = () => seen.Add("exit") });
		seq.Add(new SeqEvent { Loop = () => seq.Exit() });
		seq.Start();
		for (int i = 0; i < 6; ++i) seq.Update();
		Assert.Equal(new[] { "enter", "loop", "loop", "loop", "loop", "loop", "exit" }, seen);
		Assert.True(seq.enable);
		seq.Update();
		Assert.False(seq.enable);
	}

	[Fact]
	public void AgainRepeatsAnEventAndSkipJumpsAhead() {
		int a = 0, b = 0, c = 0;
		Sequence seq = new Sequence();
		seq.Add(new SeqEvent { Time = 0.02f, Enter = () => a++, Exit = () => { if (a < 3) seq.Again(); else seq.Skip(2); } });
		seq.Add(new SeqEvent { Enter = () => b++ });
		seq.Add(new SeqEvent { Enter = () => c++ });
		seq.Start();
		for (int i = 0; i < 6; ++i) seq.Update();
		Assert.Equal(new[] { 3, 0, 1 }, new[] { a, b, c });
	}
}
