/*
 * Checks the grouping of activities by heading and the lookup of a plug-in by its name.
 * GetAllHeadings orders the distinct headings by a file in the config folder and places the
 * unlisted ones after them.
 */
using System;
using System.IO;
using System.Linq;
using PerseusApi.Generic;
using PerseusLib;
using Xunit;

namespace PerseusTests {
    public class PerseusUtilTests {
        private class Headed : EmptyAnalysis, IActivityWithHeading {
            public Headed(string heading) {
                Heading = heading;
            }

            /// <summary>
            /// Because Headed names the interface again, this property, which hides the base
            /// class's Heading, is the one the interface uses.
            /// </summary>
            public new string Heading { get; }
        }

        [Fact]
        public void HeadingsFollowTheOrderFileAndUnlistedOnesComeLast() {
            IActivityWithHeading[] activities = { new Headed("Zeta"), new Headed("Beta"), new Headed(null), new Headed("Alpha"), new Headed("Beta") };
            string file = Path.DirectorySeparatorChar + "headingOrderTest.txt";
            Directory.CreateDirectory(BaseLib.Api.FileUtils.GetConfigPath());
            // " Beta " comes back as "Beta", so the lines are trimmed; the null heading gives no
            // entry, and the repeated Beta gives a single one.
            File.WriteAllLines(BaseLib.Api.FileUtils.GetConfigPath() + file, new[] { " Beta ", "Zeta" });
            Assert.Equal(new[] { "Beta", "Zeta", "Alpha" }, PerseusUtil.GetAllHeadings(activities, file));
            Assert.Equal(2, PerseusUtil.GetActivitiesByHeading("Beta", activities).Count());
            Assert.Single(PerseusUtil.GetActivitiesWithoutHeading(activities));
        }

        [Fact]
        public void LookupOfAnUnknownPluginNameFails() {
            Assert.ThrowsAny<Exception>(() => PerseusUtil.GetPluginByName<IActivity>("No such activity"));
        }
    }
}
