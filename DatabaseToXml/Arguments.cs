using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;


// This simple but useful class is an argument collection.
// Supposed format of command line is:
// /myswitch /anotherone:name /another name:with:colons -withdash --another2:another

public class Arguments
{
    // Variable to hold all switches and their values.
    private StringDictionary Parameters;

    // Constructor.
    public Arguments(string[] args)
    {
        Parameters = new StringDictionary();
        // Split at most into 3 parts, so "/s:host:1433" keeps "host:1433" whole as the value. Only
        // a leading "-", "--" or "/" marks a switch; "=" or ":" after it splits off a value.
        Regex Splitter = new Regex(@"^-{1,2}|^/|=|:",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        // Lazy match strips one optional leading and one trailing quote, e.g. "'abc'" gives "abc".
        Regex Remover = new Regex(@"^['""]?(.*?)['""]?$",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        string Parameter = null;
        string[] Parts;

        foreach (string Txt in args)
        {
            // Look for new parameters (-, / or --) and a possible enclosed value (=,:). A token
            // without a switch prefix is a value as a whole, even when it holds "=" or ":".
            Parts = Regex.IsMatch(Txt, @"^(-{1,2}|/)") ? Splitter.Split(Txt, 3) : new string[] { Txt };
            // A bare "/x:" splits into 3 parts with an empty value, so it is stored as "" rather
            // than "true".
            switch (Parts.Length)
            {
                // Found a value (for the last parameter found (space separator)).
                case 1:
                    if (Parameter != null)
                    {
                        // First occurrence wins: a repeated switch keeps its earlier value and
                        // later ones are dropped.
                        if (!Parameters.ContainsKey(Parameter))
                        {
                            Parts[0] = Remover.Replace(Parts[0], "$1");
                            Parameters.Add(Parameter, Parts[0]);
                        }
                        Parameter = null;
                    }
                    continue;
                // Found just a parameter.
                case 2:
                    // A previous switch with no value becomes the flag "true" before the new one
                    // takes its place.
                    if (Parameter != null && !Parameters.ContainsKey(Parameter))
                    {
                        Parameters.Add(Parameter, "true");
                    }
                    Parameter = Parts[1];
                    continue;
                // Parameter with enclosed value
                case 3:
                    if (Parameter != null && !Parameters.ContainsKey(Parameter))
                        Parameters.Add(Parameter, "true");
                    Parameter = Parts[1];
                    // Remove possible enclosing characters (",')
                    if (!Parameters.ContainsKey(Parameter))
                    {
                        Parts[2] = Remover.Replace(Parts[2], "$1");
                        Parameters.Add(Parameter, Parts[2]);
                    }
                    Parameter = null;
                    continue;
            }
        }
        // Last parameter is null?
        if (Parameter != null && !Parameters.ContainsKey(Parameter))
            Parameters.Add(Parameter, "true");
    }

    public string this[string key]
    {
        // StringDictionary lowercases keys and returns null for an absent key, so lookups ignore
        // case.
        get { return Parameters[key]; }
    }

    public int Count
    {
        get { return Parameters.Count; }
    }

    public string[] Keys {
        get {
            var items = new string[Parameters.Keys.Count];
            Parameters.Keys.CopyTo(items, 0);
            return items;
        }
    }

    public bool ContainsKey(string key)
    {
        return Parameters.ContainsKey(key);
    }
}
