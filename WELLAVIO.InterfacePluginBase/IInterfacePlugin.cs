/*
 * Declares the contract that interface plugins implement, a metadata view of five string
 * properties, and constants holding those property names as text so metadata keys can be written
 * to match the view.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System;

namespace WELLAVIO.InterfacePluginBase
{
    public interface IInterfacePlugin
    {
        bool OnEnable();

        bool OnDisable();
    }

    public interface IInterfacePluginAttributes
    {
        string PluginName { get; }
        string PluginAuthor { get; }
        string PluginAuthorMail { get; }
        string PluginVersion { get; }
        string PluginSummary { get; }
    }

    public static class InterfacePluginAttributesConst
    {
         /// <summary>
         /// Each value equals the name of a property of IInterfacePluginAttributes; note that
         /// Description maps to PluginSummary.
         /// </summary>
         public const string Name = "PluginName";
         public const string Author = "PluginAuthor";
         public const string AuthorMail = "PluginAuthorMail";
         public const string Version = "PluginVersion";
         public const string Description = "PluginSummary";
    }
}
