// Stand-in for app-store billing (nothing is charged): a purchase answers Paid, which stays false
// unless a test sets it by its own call.
using System;

public static class InAppStore
{
    public static bool Paid;

    public static void Purchase(string productId, Action<bool> onResult) => onResult(Paid);
}
