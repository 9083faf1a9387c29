using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimeTaskListTests {
	class Task : Runnable {
		public List<string> log;
		public string name;
		public TimeTaskList again;
		public float againAt;

		public void run() {
			log.Add(name);
			if (again != null) {
				TimeTaskList list = again;
				again = null;
				list.addTask(this, againAt);
			}
		}
	}

	[Fact]
	public void runsDueTasksEarliestFirstAndSameTimeInTheOrderAdded() {
		List<string> log = new List<string>();
		TimeTaskList list = new TimeTaskList();
		list.addTask(new Task { log = log, name = "late" }, 3);
		list.addTask(new Task { log = log, name = "first" }, 1);
		list.addTask(new Task { log = log, name = "second" }, 1);
		list.onUpdate(0.5f);
		Assert.Empty(log);
		list.onUpdate(2);
		Assert.Equal(new[] { "first", "second" }, log);
		list.onUpdate(3);
		Assert.Equal(new[] { "first", "second", "late" }, log);
	}

	[Fact]
	public void aTaskMayAddItselfAgainFromRun() {
		List<string> log = new List<string>();
		TimeTaskList list = new TimeTaskList();
		list.addTask(new Task { log = log, name = "shot", again = list, againAt = 2 }, 1);
		list.onUpdate(1);
		list.onUpdate(1.5f);
		list.onUpdate(2);
		Assert.Equal(new[] { "shot", "shot" }, log);
	}
}

public class PlayerCardProgressTests {
	static PlayerCardSerializable afterWinning(int group, int maxLevInGroup, int mission) {
		PlayerPrefs.DeleteAll();
		for (int i = 0; i < 4; i++) {
			PlayerPrefs.SetInt("levelInGroup" + i, 12);
		}
		PlayerPrefs.SetInt("levelGroupChoosen", group);
		PlayerPrefs.SetInt("levelChoosen", mission);
		PlayerCardSerializable card = new PlayerCardSerializable { currentLevGroup = group, maxLevInGroup = maxLevInGroup };
		card.unlockNextLevel();
		return card;
	}

	[Fact]
	public void winningTheNewestMissionOpensTheNextAndSavesIt() {
		PlayerCardSerializable card = afterWinning(0, 3, 2);
		Assert.Equal(4, card.maxLevInGroup);
		Assert.Equal(4, PlayerPrefs.GetInt("maxLevInGroup"));
	}

	[Fact]
	public void aFullGroupMovesOnToTheNextGroup() {
		PlayerCardSerializable card = afterWinning(1, 12, 11);
		Assert.Equal(2, card.currentLevGroup);
		Assert.Equal(1, card.maxLevInGroup);
	}

	[Fact]
	public void theLastGroupStaysWhenFull() {
		PlayerCardSerializable card = afterWinning(3, 12, 11);
		Assert.Equal(3, card.currentLevGroup);
		Assert.Equal(12, card.maxLevInGroup);
	}
}

public class LoadingTextTests {
	[Fact]
	public void sceneIndexMapsToItsTitleAndDescriptionPair() {
		Loading loading = new GameObject("Loading").AddComponent<Loading>();
		loading.descriptions = new[] { "t1", "d1", "t2", "d2", "t3", "d3" };
		Assert.Equal("t3", loading.getLevelTitle(4));
		Assert.Equal("d3", loading.getLevelDescription(4));
		Assert.Null(loading.getLevelTitle(1));
	}

	[Fact]
	public async System.Threading.Tasks.Task divideLineBreaksBeforeTheLastSpace() {
		Assert.Equal("one two\n three", Loading.divideLine("one two three", 10));
		// A word longer than a line is broken inside it, and the wrapping ends.
		var wrapping = System.Threading.Tasks.Task.Run(() => Loading.divideLine("abcdefghijkl", 5));
		Assert.Same(wrapping, await System.Threading.Tasks.Task.WhenAny(wrapping, System.Threading.Tasks.Task.Delay(2000)));
		Assert.Equal("abcde\nfghij\nkl", await wrapping);
	}
}
