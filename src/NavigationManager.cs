/*
 * Holds a public map from string keys to non-generic Stack objects.
 */
using System.Collections.Generic;

public class NavigationManager
{
    public Dictionary<string, System.Collections.Stack> navigationStacks = new Dictionary<string, System.Collections.Stack>();
}
