/*
 * Runs the XBMC reader add-in from the command line, as the host program would. The first argument
 * picks which read method to call, and the second is passed to it as the media location. The
 * returned entity's public properties are then printed by reflection. The "option" command needs
 * no second argument: it only reports whether the add-in has settings and, if it does, opens them.
 * The exit code is 0 after a read, even when nothing was found, and 1 for bad usage, an unknown
 * command or an exception thrown by the add-in.
 */
using System;
using System.Collections;
using System.Reflection;
using MetaVideoEditorEvolved.AddIn.AddInViews;
using MetaVideoEditorEvolved.AddIn.Entity;
using ReaderXBMC;

namespace XbmcReaderHost
{
    /// <summary>
    /// Hôte d'exemple : fait la part du programme hôte, crée l'add-in et appelle sa vue
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // "option" alone is enough, but any other first word needs a second argument: "movie"
            // alone, or even "foo" alone, prints this usage rather than "Unknown command".
            if (args.Length == 0 || (args[0] != "option" && args.Length < 2))
            {
                Console.WriteLine("Usage: XbmcReaderHost.exe movie DIR | serie DIR | season DIR | episode FILE | option");
                return 1;
            }

            // The add-in is used only through its abstract ReaderView. It is built outside the
            // try, so an exception from its constructor is not caught below.
            ReaderView reader = new XBMC();
            object result;

            try
            {
                switch (args[0])
                {
                    case "option":
                        Console.WriteLine("HasOption: " + reader.HasOption());

                        if (reader.HasOption())
                        {
                            reader.ShowOption();
                        }

                        return 0;
                    case "movie":
                        result = reader.ReadMovie(args[1]);
                        break;
                    case "serie":
                        result = reader.ReadSerie(args[1]);
                        break;
                    case "season":
                        result = reader.ReadSeason(args[1]);
                        break;
                    case "episode":
                        result = reader.ReadEpisode(args[1]);
                        break;
                    default:
                        Console.WriteLine("Unknown command: " + args[0]);
                        return 1;
                }
            }
            catch (Exception ex)
            {
                // Only the exception's type and message are printed, not its stack trace.
                Console.WriteLine("The add-in failed: {0}: {1}", ex.GetType().FullName, ex.Message);
                return 1;
            }

            if (result == null)
            {
                // Reaching this line means the command was a read, so args[1] exists; "option" has
                // already returned.
                Console.WriteLine("Nothing found for " + args[1]);
            }
            else
            {
                Print(result, string.Empty);
            }

            return 0;
        }

        /// <summary>
        /// Prints one line per public property of value. Collections print their name and then one
        /// "  - " line per item. For example, Genres ["Horror", "SF"] prints "Genres:", "  -
        /// Horror" and "  - SF". A null collection fails the IEnumerable cast and prints as "Name:
        /// " with nothing after it.
        /// </summary>
        private static void Print(object value, string indent)
        {
            foreach (PropertyInfo property in value.GetType().GetProperties())
            {
                object propertyValue = property.GetValue(value, null);
                IEnumerable items = propertyValue as IEnumerable;

                // string implements IEnumerable, so it is tested here to keep it on one line
                // instead of printing it character by character.
                if (items == null || propertyValue is string)
                {
                    Console.WriteLine("{0}{1}: {2}", indent, property.Name, propertyValue);
                    continue;
                }

                Console.WriteLine("{0}{1}:", indent, property.Name);

                foreach (object item in items)
                {
                    // Only these two entity types are opened up recursively, four spaces deeper;
                    // Uri and string items print through ToString.
                    if (item is CastMember || item is Trailer)
                    {
                        Console.WriteLine(indent + "  -");
                        Print(item, indent + "    ");
                    }
                    else
                    {
                        Console.WriteLine("{0}  - {1}", indent, item);
                    }
                }
            }
        }
    }
}
