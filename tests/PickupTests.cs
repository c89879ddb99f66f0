using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Walks a player over pickups laid on row y 5 and checks the Inventory counts, health changes,
/// weapon slots and sounds that result. Item places one pickup by name and tag. The sword test also
/// watches the hold pose before the sword goes to slot A, and the last test checks that timed drops
/// expire.
/// </summary>
public class PickupTests
{
    static GameObject Item(string name, string tag, float x)
    {
        GameObject item = Scenes.Pickup(name, tag, false);
        item.transform.position = new Vector3(x, 5, 0);
        return item;
    }

    [Fact]
    public void WalkingOverPickupsCountsThemAndTheFirstBombBecomesWeaponB()
    {
        GameObject link = World.Players(false, () =>
        {
            // There are bombs at 6 and 8. Both add to the bomb count, but itemsSize stays 1 and
            // prefabB is BombWeapon, so only the first adds an item entry.
            Item("Rupee", "rupee", 5);
            Item("Bomb", "Bomb", 6);
            Item("Key", "key", 7);
            Item("Bomb", "Bomb", 8);
        });
        Host.Frames(60, "right");
        Inventory inventory = link.GetComponent<Inventory>();
        Assert.Equal(1, inventory.GetRupees());
        Assert.Equal(8, inventory.GetBomb());
        Assert.Equal(1, inventory.GetKeys());
        Assert.Equal("BombWeapon", link.GetComponent<Attack>().prefabB.name);
        Assert.Equal(1, inventory.itemsSize);
        // The rupee plays its own sound; each bomb and the key play itemJingle, in pickup order.
        Assert.Equal(new[] { "rupee", "itemJingle", "itemJingle", "itemJingle" }, Host.sounds.ToArray());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void HeartsRestoreTwoHealthAndContainersAddAHeart()
    {
        GameObject link = World.Players(false, () =>
        {
            Item("Heart", "RestoreHeart", 6);
            Item("Container", "dropHeartContainer", 8);
        });
        Health health = link.GetComponent<Health>();
        Host.Frame();
        // Health goes from 6 to 3. A heart then adds 2 for 5, and the container raises max hearts
        // to 4 and health to 7.
        health.changeHealth(-3, Vector3.zero);
        Host.Frames(60);
        Assert.Equal(3, health.currentHealth);
        Host.Frames(25, "right");
        Assert.Equal(5, health.currentHealth);
        Host.Frames(25, "right");
        Assert.Equal(4, health.currentMaxHeart);
        Assert.Equal(7, health.currentHealth);
    }

    [Fact]
    public void InTheRacePlayerTwoWithNoHeartBarTakesAHeartContainer()
    {
        // In race mode player two, walked with the ";" key, picks up a container at x 13 and
        // reaches 4 hearts with 8 health, even with no heart bar.
        World.Players(true, () => Item("Container", "dropHeartContainer", 13));
        Host.Frames(25, ";");
        Health health = Inventory.link2Items.GetComponent<Health>();
        Assert.Equal(4, health.currentMaxHeart);
        Assert.Equal(8, health.currentHealth);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ASwordIsRaisedForOneAndAHalfSecondsThenEquippedInA()
    {
        GameObject sword = null;
        GameObject link = World.Players(false, () =>
        {
            sword = Item("SwordItem", "Sword", 6);
            sword.GetComponent<itemPrefab>().prefab = Scenes.Weapon("Sword");
            Scenes.Make("held", "Untagged", sword, sword.transform.position).SetActive(false);
        });
        Host.Frames(25, "right");
        // While the sword is raised, the player is hidden and frozen, the item sits at y 5.5 and
        // its "held" child is shown.
        Assert.False(link.GetComponent<SpriteRenderer>().enabled);
        Assert.False(link.GetComponent<ArrowKeyMovement>().enabled);
        Assert.Equal(5.5f, sword.transform.position.y, 4);
        Assert.True(sword.transform.GetChild(0).gameObject.activeSelf);
        Vector3 held = link.transform.position;
        GameObject prefab = sword.GetComponent<itemPrefab>().prefab;
        Host.Frames(40, "right");
        // Held movement input is ignored during the hold.
        Assert.Equal(held, link.transform.position);
        Host.Frames(40);
        Assert.True(sword == null);
        Assert.True(link.GetComponent<SpriteRenderer>().enabled);
        // Afterwards the pickup is gone and the player stands at (6, 4.5). BGM has played, the
        // prefab is in slot A and haveSword is set.
        Assert.Equal(new Vector3(6, 4.5f, 0), link.transform.position);
        Assert.Contains("BGM", Host.sounds);
        Assert.Equal(prefab, link.GetComponent<Attack>().prefabA);
        Assert.True(link.GetComponent<Inventory>().haveSword);
    }

    [Fact]
    public void TimedDropsVanishAfterTheirTime()
    {
        World.Players();
        // A timed rupee clone survives 249 frames and is gone by frame 251.
        Object.Instantiate(Scenes.Pickup("Rupee", "rupee", true), new Vector3(10, 8, 0), Quaternion.identity);
        Host.Frames(249);
        Assert.Single(World.All("Rupee(Clone)"));
        Host.Frames(2);
        Assert.Empty(World.All("Rupee(Clone)"));
    }
}
