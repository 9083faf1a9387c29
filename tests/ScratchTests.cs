using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchTests {
	ITestOutputHelper output;
	public ScratchTests(ITestOutputHelper o) { output = o; }
	void dump() {
		output.WriteLine("t=" + Time.time.ToString("F1") + " " + string.Join(" ", new[]{"OwnPlanet","OwnLanding","OwnKamikaze","OwnDis","OwnCannon","EnemyPlanet","EnemyCannon","EnemyLeech","EnemyPower","EnemyDefender","EnemyDefender2","Neutral1","Neutral2"}.Select(n => { var p = Game.planet(n); return n + ":" + p.fraction.ToString()[0] + p.units + (p.infected ? "i" : "") + (p is Defender2 ? "b" + ((Defender2)p).bullets : ""); })));
		foreach (var s in Game.ships()) output.WriteLine("  ship " + s.fraction + " " + s.unitsNumber + " -> " + s.folowTarget.name + (s.afterBigCannonShoot ? " shot" : "") + (s.infected ? " inf" : "") + (s is BigShip ? " BIG" : ""));
	}
	void run(params string[][] drags) {
		Game.start();
		Game.battle();
		output.WriteLine("t0=" + Time.time); foreach (var d in drags) Host.drag(d);
		for (int i = 0; i < 24; i++) { Host.wait(0.2f); dump(); }
		foreach (var l in Game.log) output.WriteLine(l);
	}
	[Fact] public void s1() { run(new[]{"OwnDis","OwnPlanet"}); }
	[Fact] public void s2() { run(new[]{"OwnPlanet","OwnLanding","EnemyDefender2"}); }
	[Fact] public void s3() { run(new[]{"OwnLanding","EnemyDefender2"}); }
	[Fact] public void s4() { run(new[]{"OwnPlanet","OwnLanding","OwnDis","EnemyDefender2"}); }
}
