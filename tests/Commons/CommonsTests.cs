/*
 * Checks three shared types by behaviour. InternationalizedString should keep one text per culture
 * and read and write the one for its DefaultCulture. DomainValue's equality and hash should follow
 * Code, and its setters should raise PropertyChanged. WorkItem's Prepare and Process should
 * swallow the failure of a single step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Velvotra.Veldelio.Commons.Types;
using Velvotra.Veldelio.DomainValues.Commons.Entities;
using Velvotra.Veldelio.Services;
using Xunit;

namespace Velvotra.Veldelio.Tests.Commons
{
    public class InternationalizedStringTests
    {
        /// <summary>
        /// Fixes DefaultCulture, which is the culture that SetValue writes and ToString reads in
        /// these tests.
        /// </summary>
        private static InternationalizedString In(string culture)
        {
            return new InternationalizedString { DefaultCulture = new CultureInfo(culture) };
        }

        [Fact]
        public void KeepsOneTextPerCulture()
        {
            var text = In("fr-FR");
            text.SetValue("Bonjour");
            // A second SetValue in the same culture replaces the first, which is why fr-FR later
            // reads Salut.
            text.SetValue("Salut");
            text.DefaultCulture = new CultureInfo("en-US");
            text.SetValue("Hello");

            Assert.Equal("Hello", text.ToString());
            Assert.Equal("Salut", text.Values["fr-FR"]);
            // A culture with no text gives an empty string, not null.
            Assert.Equal(string.Empty, In("de-DE").ToString());
        }

        [Fact]
        public void GetAndLoadRoundTripEveryCulture()
        {
            var text = In("fr-FR");
            text.SetValue("Bonjour");
            text.DefaultCulture = new CultureInfo("en-US");
            text.SetValue("Hello");

            var loaded = In("fr-FR");
            // Get carries every culture. Loading it into a fr-FR instance restores both entries
            // and reads back the French text.
            loaded.Load(text.Get());

            Assert.Equal("Bonjour", loaded.ToString());
            Assert.Equal(text.Values, loaded.Values);
        }

        [Fact]
        public void LoadOfPlainTextSetsTheCurrentCulture()
        {
            var text = In("en-US");

            // Text without the serialised form is stored under DefaultCulture.
            text.Load("Hello");

            Assert.Equal("Hello", text.Values["en-US"]);
        }

        [Fact]
        public void EqualsComparesTheCurrentCultureText()
        {
            var english = In("en-US");
            english.SetValue("Hello");
            var other = In("en-US");
            other.Load("InternationalizedString {[en-US][Hello]}{[fr-FR][Bonjour]}");

            // The loaded string holds an extra fr-FR entry, yet equality and hash still match,
            // because only the en-US text is compared.
            Assert.True(english.Equals((object)other));
            Assert.Equal(english.GetHashCode(), other.GetHashCode());
            other.SetValue("Hi");
            Assert.False(english.Equals(other));
        }
    }

    public class DomainValueTests
    {
        [Fact]
        public void EqualityAndHashFollowTheCode()
        {
            var value = new DomainValue { Id = 1, Code = "A", Visible = true };

            // Id and Visible are ignored: values with the same Code are equal and hash alike
            // whatever their Id.
            Assert.Equal(value, new DomainValue { Id = 2, Code = "A" });
            Assert.Equal(value.GetHashCode(), new DomainValue { Code = "A" }.GetHashCode());
            Assert.NotEqual(value, new DomainValue { Id = 1, Code = "B" });
            // Comparing with a string of the same code gives false rather than throwing.
            Assert.False(value.Equals("A"));
        }

        [Fact]
        public void EverySetRaisesPropertyChanged()
        {
            var value = new DomainValue();
            var names = new List<string>();
            value.PropertyChanged += (sender, e) => names.Add(e.PropertyName);

            value.Code = "A";
            value.ReadOnly = true;
            value.Visible = true;
            value.Label = new InternationalizedString();

            // One event per set, in set order, each named after its property.
            Assert.Equal(new[] { "Code", "ReadOnly", "Visible", "Label" }, names);
        }
    }

    public class WorkItemTests
    {
        private class Items : WorkItem<int>
        {
            /// <summary>
            /// Supplies what DoPrepare returns, so each test chooses the items or the failure.
            /// </summary>
            public Func<IEnumerable<int>> Prepared;

            public readonly List<int> Processed = new List<int>();

            public override void Initialize()
            {
            }

            public override IEnumerable<int> DoPrepare()
            {
                return Prepared();
            }

            public override void DoProcess(int t)
            {
                // Item 2 throws, so the test can check that Process carries on past a failing
                // item.
                if (t == 2)
                {
                    throw new InvalidOperationException();
                }

                Processed.Add(t);
            }
        }

        [Fact]
        public void AFailingItemDoesNotStopTheOthers()
        {
            var items = new Items { Prepared = () => new[] { 1, 2, 3 } };

            items.Process();

            // Items 1 and 3 are processed in order. Item 2 is skipped without Process throwing.
            Assert.Equal(new[] { 1, 3 }, items.Processed);
        }

        [Fact]
        public void AFailingOrNullPreparationGivesNoItems()
        {
            // A throwing preparation and a null one must both make Prepare give an empty sequence,
            // not throw or return null.
            Assert.Empty(new Items { Prepared = () => { throw new InvalidOperationException(); } }.Prepare());
            Assert.Empty(new Items { Prepared = () => null }.Prepare());
        }
    }
}
