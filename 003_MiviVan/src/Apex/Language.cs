/*
 * Translates text labels into the current UI language from the assembly's embedded text resources,
 * through one static instance. Lookup defers to the Translator delegate when one is set. Otherwise
 * it asks the ResourceManager, and a label with no text comes back wrapped in question marks and
 * is written once to a per-culture omissions file beside the assembly, named with the culture
 * captured at construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Apex
{
	public class Language
	{
		public delegate string TranslatorFn(string textIn);

		private static Language lingo = new Language();

		private ResourceManager manager;
		private CultureInfo culture;
		private List<string> missing;

		public static TranslatorFn Translator { get; set; }

		private Language()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			string suffix = ".Text.resources";
			string baseName = "Text resource not found";
			foreach (string resourceName in assembly.GetManifestResourceNames())
			{
				if (resourceName.EndsWith(suffix, StringComparison.InvariantCultureIgnoreCase))
				{
					// Cuts 15 - 1 - 4 = 10 characters, the trailing ".resources", so
					// "App.Text.resources" gives base name "App.Text"; when several names match,
					// the last one wins.
					baseName = resourceName.Substring(0, resourceName.Length - suffix.Length + 1 + "Text".Length);
				}
			}
			manager = new ResourceManager(baseName, assembly);
			culture = CultureInfo.CurrentUICulture;
			LoadOmissionsFile();
		}

		private string OmissionsFileName
		{
			get { return Assembly.GetExecutingAssembly().Location + ".missing." + culture.Name + ".txt"; }
		}

		/// <summary>
		/// A missing file starts an empty list; any other read error leaves the list null, which
		/// turns off both recording and saving.
		/// </summary>
		private void LoadOmissionsFile()
		{
			try
			{
				missing = File.ReadAllLines(OmissionsFileName).ToList();
			}
			catch (FileNotFoundException)
			{
				missing = new List<string>();
			}
			catch (Exception)
			{
				missing = null;
			}
		}

		private void SaveOmissionsFile()
		{
			try
			{
				if (missing != null)
				{
					File.WriteAllLines(OmissionsFileName, missing.ToArray());
				}
			}
			catch
			{
			}
		}

		private void RememberMissingLabel(string label)
		{
			if (missing != null && !missing.Contains(label))
			{
				missing.Add(label);
				SaveOmissionsFile();
			}
		}

		public static string Lookup(string label)
		{
			if (Translator != null)
			{
				return Translator(label);
			}
			string text = lingo.manager.GetString(label, CultureInfo.CurrentUICulture);
			if (string.IsNullOrEmpty(text))
			{
				// For example, label Save comes back as "?Save?". Each newly seen label rewrites
				// the whole file.
				text = "?" + label + "?";
				lingo.RememberMissingLabel(label);
			}
			return text;
		}
	}
}
