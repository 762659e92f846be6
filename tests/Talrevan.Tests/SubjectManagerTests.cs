/*
 * Tests that SubjectManager builds subjects from an add-in file. WriteAddIn writes a temporary XML
 * file that imports this test assembly. AddInTreeSingleton.Initialize reads that file,
 * InitializeSubjectsSubsystem registers the classes under the given extension path, and GetSubject
 * looks them up by type.
 */
using System;
using System.IO;
using Xunit;

using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Pattern;

namespace Talrevan.Tests
{
	public class SubjectManagerTests
	{
		/// <summary>
		/// Writes an .addin file that imports this test assembly, with the given extensions.
		/// </summary>
		public static string WriteAddIn(string extensions)
		{
			// A new Guid for each call keeps the files apart. The files are not deleted.
			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".addin");
			File.WriteAllText(fileName, "<AddIn name=\"Test\"><Runtime><Import assembly=\"" + typeof(SubjectManagerTests).Assembly.Location + "\"/></Runtime>" + extensions + "</AddIn>");
			return fileName;
		}

		[Fact]
		public void SubjectsComeFromTheAddInFileAndTheFirstMatchWins()
		{
			// Other is listed before Third, and the lookup by the base type depends on that order.
			AddInTreeSingleton.Initialize(WriteAddIn("<Extension path=\"/Test/Subjects\">"
				+ "<Class id=\"Other\" class=\"Talrevan.Tests.OtherTableSubject\"/>"
				+ "<Class id=\"Third\" class=\"Talrevan.Tests.ThirdTableSubject\"/></Extension>"));
			SubjectManager.Subjects.InitializeSubjectsSubsystem("/Test/Subjects");

			ISubject third = SubjectManager.Subjects.GetSubject(typeof(ThirdTableSubject));
			Assert.IsType<ThirdTableSubject>(third);
			// Both match OtherTableSubject's base; the one registered first is taken.
			Assert.IsType<OtherTableSubject>(SubjectManager.Subjects.GetSubject(typeof(TableSubject)));
			// A repeated lookup returns the same instance.
			Assert.Same(third, SubjectManager.Subjects.GetSubject(typeof(ThirdTableSubject)));
			// InitializeData ran exactly once across all three lookups.
			Assert.Equal(1, ((TableSubject)third).InitializeDataCalls);
			Assert.Equal(-1, ((TableSubject)third).CurrentPageIndex);
		}

		[Fact]
		public void ACodonWithoutItsRequiredIdIsRefused()
		{
			// The Class codon has no id. Any exception type passes, as long as its message
			// mentions "id".
			Exception e = Assert.ThrowsAny<Exception>(() => AddInTreeSingleton.Initialize(WriteAddIn("<Extension path=\"/Test/Bad\"><Class class=\"Talrevan.Tests.TableSubject\"/></Extension>")));
			Assert.Contains("id", e.Message);
		}
	}
}
