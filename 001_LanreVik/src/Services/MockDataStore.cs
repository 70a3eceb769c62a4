/*
 * Keeps items in an in-memory list and finds them by Id; each method returns an already finished
 * task.
 */
using LanreVik.Models;

namespace LanreVik.Services;

/// <summary>
/// Keeps items in memory for as long as the app runs, addressed by their Id.
/// </summary>
public class MockDataStore : IDataStore<Item>
{
    private readonly List<Item> items = new List<Item>();

    public Task<bool> AddItemAsync(Item item)
    {
        items.Add(item);
        return Task.FromResult(true);
    }

    public Task<bool> UpdateItemAsync(Item item)
    {
        // Only the first item with the Id is replaced; with no match nothing is added and the
        // result is false.
        var index = items.FindIndex(x => x.Id == item.Id);
        if (index < 0)
        {
            return Task.FromResult(false);
        }
        items[index] = item;
        return Task.FromResult(true);
    }

    public Task<bool> DeleteItemAsync(string id)
    {
        return Task.FromResult(items.RemoveAll(x => x.Id == id) > 0);
    }

    public Task<Item> GetItemAsync(string id)
    {
        return Task.FromResult(items.FirstOrDefault(x => x.Id == id));
    }

    public Task<IEnumerable<Item>> GetItemsAsync(bool forceRefresh = false)
    {
        // A copy, so later changes to the store do not alter what the caller holds.
        return Task.FromResult<IEnumerable<Item>>(items.ToList());
    }
}
