/*
 * Tests the logic nodes one at a time, each fed by constant nodes, so that every output can be
 * checked against figures worked out by hand.
 */
using UnityEngine;
using Xunit;

// The engine stand-in's scene is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LogicNetworkTests
{
	static LNode Const(float value) => new LNodeConstant(value);

	[Fact]
	public void SummationIsTheWeightedMeanClampedToZeroOne()
	{
		LNodeSummation mean = new LNodeSummation();
		mean.AddNode(Const(1), 3);
		mean.AddNode(Const(0));
		// Weights 3 and 1 give (1 × 3 + 0 × 1) / 4 = .75.
		Assert.Equal(.75f, mean.getOutput(), 5);

		LNodeSummation high = new LNodeSummation();
		high.AddNode(Const(3));
		Assert.Equal(1f, high.getOutput());
		LNodeSummation low = new LNodeSummation();
		low.AddNode(Const(-2));
		Assert.Equal(0f, low.getOutput());

		// An empty summation gives NaN rather than a clamped 0.
		Assert.True(float.IsNaN(new LNodeSummation().getOutput()));
	}

	[Fact]
	public void GateWithoutFailValueMultipliesAndWithOneReturnsItOnAClosedGate()
	{
		Assert.Equal(.4f, new LNodeGate(Const(.5f), Const(.8f)).getOutput(), 5);
		Assert.Equal(0f, new LNodeGate(Const(0), Const(.8f)).getOutput());
		// A closed gate with a fail value gives that value, .2, instead of 0 × .8.
		Assert.Equal(.2f, new LNodeGate(Const(0), Const(.8f), Const(.2f)).getOutput());
		Assert.Equal(.8f, new LNodeGate(Const(1), Const(.8f), Const(.2f)).getOutput());
	}

	[Fact]
	public void InvertMapsOneToZeroAndZeroToOne()
	{
		Assert.Equal(0f, new LNodeInvert(Const(1)).getOutput());
		Assert.Equal(.75f, new LNodeInvert(Const(.25f)).getOutput());
	}

	[Fact]
	public void RangeIsTargetMinusInputPlusHalfClamped()
	{
		// The figures fit the first argument as target and the third as input: .7 − .4 + .5 = .8,
		// and 1 − 0 + .5 clamps to 1.
		Assert.Equal(.8f, new LNodeRange(Const(.7f), Const(.1f), Const(.4f)).getOutput(), 5);
		Assert.Equal(1f, new LNodeRange(Const(1), Const(.1f), Const(0)).getOutput());
		Assert.Equal(0f, new LNodeRange(Const(0), Const(.1f), Const(1)).getOutput());
	}

	[Fact]
	public void LedStatusIsOneWhenOnZeroWhenOffAndOneWithNoLight()
	{
		ButtonScript light = new GameObject("light").AddComponent<ButtonScript>();
		light.IsOn = true;
		Assert.Equal(1f, new LLEDStatus(light).getOutput());
		light.IsOn = false;
		Assert.Equal(0f, new LLEDStatus(light).getOutput());
		// With no light the status counts as on.
		Assert.Equal(1f, new LLEDStatus(null).getOutput());
	}
}
