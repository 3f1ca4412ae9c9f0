// The two-key lookup and the singleton that outlives a scene load.
using UnityEngine;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void ReadingANewFirstKeyAddsAnEmptyInnerDictionaryAndContainsKeyAddsNothing()
    {
        var lookup = new MultiKeyDictionary<string, int, string>();
        // ContainsKey on a missing first key leaves the outer dictionary empty.
        Assert.False(lookup.ContainsKey("a", 1));
        Assert.Empty(lookup);
        lookup["a"][1] = "one";
        Assert.True(lookup.ContainsKey("a", 1));
        Assert.False(lookup.ContainsKey("a", 2));
        // Reading lookup["b"] through the indexer adds an empty inner dictionary, so the count is
        // 2: "a" and "b".
        Assert.Empty(lookup["b"]);
        Assert.Equal(2, lookup.Count);
    }

    public class Music : Singleton<Music> { }

    [Fact]
    public void TheFirstInstanceSurvivesASceneLoadAndALaterCopyDestroysItsObject()
    {
        Engine.Reset();
        // Each load of scene "one" builds a new music object.
        Engine.RegisterScene("one", () => new GameObject("music").AddComponent<Music>());
        Engine.LoadScene("one");
        var first = Music.Instance;
        // The second load makes a copy. After a frame the copy's object is gone, and the first
        // instance is still the one Music.Instance returns.
        Engine.LoadScene("one");
        Engine.RunFrame();
        Assert.True(first != null);
        Assert.Same(first, Music.Instance);
        Assert.Single(Object.FindObjectsOfType<Music>());
    }
}
