/*
 * Checks small helpers: B64X round trips, ChangingValue firing only on a real change,
 * InstantiateClone placing an active copy under a parent at the asked sibling place, and
 * InvokeNullable skipping a null event.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class BasicsTests
{
    [Fact]
    public void B64XEncodeDecodesBackInTheSameRunAndEncryptNeedsItsKey()
    {
        string encoded = B64X.Encode("hearts:5");
        Assert.NotEqual("hearts:5", encoded);
        Assert.Equal("hearts:5", B64X.Decode(encoded));

        string encrypted = B64X.Encrypt("progress", "key");
        Assert.Equal("progress", B64X.Decrypt(encrypted, "key"));
        Assert.NotEqual("progress", B64X.Decrypt(encrypted, "other"));
    }

    [Fact]
    public void ChangingValueFiresPreviousAndNewOnlyWhenTheValueDiffers()
    {
        var calls = new System.Collections.Generic.List<(int, int)>();
        var value = new ChangingValue<int>(1, (prev, now) => calls.Add((prev, now)));

        value.Value = 1;
        value.Value = 3;
        // Trace: 1 equals the start value and fires nothing, 3 fires (1, 3), and the repeated 3
        // fires nothing.
        value.Value = 3;

        Assert.Equal(new[] { (1, 3) }, calls);
        Assert.Equal(3, value.Value);
    }

    [Fact]
    public void InstantiateClonePlacesAnActiveCloneUnderTheParentAtTheSiblingAsked()
    {
        EngineLoop.Clear();
        var parent = new GameObject("parent").transform;
        parent.position = new Vector3(5f, 2f, 0f);
        new GameObject("existing").transform.SetParent(parent);
        var item = new GameObject("item").transform;
        // Inactive on purpose: the clones must still come out active while the source stays
        // inactive.
        item.gameObject.SetActive(false);

        Transform first = item.InstantiateClone(item, parent, Sibling.SetAsFirstSibling);
        // With no sibling argument the clone goes last: index 2, after first (0) and existing (1).
        Transform last = item.InstantiateClone(item, parent);

        Assert.Same(parent, first.parent);
        Assert.Equal(0, first.GetSiblingIndex());
        Assert.Equal(2, last.GetSiblingIndex());
        Assert.True(first.gameObject.activeSelf);
        Assert.Equal(parent.position, first.position);
        Assert.False(item.gameObject.activeSelf);
    }

    [Fact]
    public void InvokeNullableCallsASetEventAndSkipsNull()
    {
        int calls = 0;
        var set = new UnityEvent();
        set.AddListener(() => calls++);
        UnityEvent<int> unset = null;

        set.InvokeNullable();
        // Extension methods may be called on a null reference, so this line runs and must do
        // nothing.
        unset.InvokeNullable(4);

        Assert.Equal(1, calls);
    }
}
