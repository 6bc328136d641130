/*
 * Tests of the playlist collection cover storing it to a file and restoring it, filtering with
 * expression strings, reading distinct column values, and keeping the backing data table's rows in
 * step with the items through range inserts, sorting, shuffling and removal. They also cover
 * reading tags into a media and the comparer's column ordering. Each test builds its items with
 * make and sample, so every count, order and duration it checks is a known number.
 */
using System.Collections;
using System.IO;
using System.Linq;
using partydj.myclass;
using Xunit;

namespace partydj.tests
{
    public class PlaylistTests
    {
        /// <summary>
        /// Every media gets a duration of 60 and uses its path as its title, so playlist totals are
        /// multiples of 60.
        /// </summary>
        static media make(string strArtist, string strAlbum, string strGenre, string strTrack, string strPath)
        {
            media m = new media();
            m.m_strArtist = strArtist;
            m.m_strAlbum = strAlbum;
            m.m_strGenre = strGenre;
            m.m_strTrack = strTrack;
            m.m_strTitle = strPath;
            m.m_strDisplay = strArtist + " - " + strPath;
            m.m_strPath = strPath;
            m.m_lDuration = 60;
            return m;
        }

        static medias sample()
        {
            medias m = new medias();
            m.Add(make("Beta", "Two", "Rock", "2", "/music/b.mp3"));
            m.Add(make("Alpha", "One", "Jazz", "10", "/music/a.mp3"));
            // This lower-case "alpha" and its track "1" drive both the case-folding check on
            // distinct artists and the numeric track sort.
            m.Add(make("alpha", "One", "Jazz", "1", "/music/c.mp3"));
            return m;
        }

        [Fact]
        public void storedPlaylistOpensWithSameMediaAndOrder()
        {
            string strPath = Path.Combine(Path.GetTempPath(), "partydj_test_store.pdj");
            medias m = sample();
            m.m_arrWatchFolder.Add("/music");
            // The file name is fixed in the temp folder, and storing also sets the playlist's
            // title from it, as the last assertion checks.
            Assert.True(m.store(strPath));

            medias r = new medias();
            Assert.True(r.restore(strPath));
            Assert.Equal(3, r.Count);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(((media)m[i]).m_uid, ((media)r[i]).m_uid);
                Assert.Equal(((media)m[i]).m_strPath, ((media)r[i]).m_strPath);
                Assert.Equal(((media)m[i]).m_strArtist, ((media)r[i]).m_strArtist);
            }
            // The restored total is 3 × 60 = 180, which is rebuilt from the items read back.
            Assert.Equal(180, r.m_lDuration);
            Assert.Equal("/music", r.m_arrWatchFolder[0]);
            Assert.Equal("partydj_test_store.pdj", m.m_strTitle);
        }

        [Fact]
        public void filterSelectsMatchingMediaAndDistinctValues()
        {
            medias m = sample();
            medias jazz = m.select("genre = 'Jazz'");
            Assert.Equal(2, jazz.Count);
            foreach (media x in jazz)
            {
                Assert.Equal("Jazz", x.m_strGenre);
            }
            // The display is artist + " - " + path, so only Beta's "/music/b.mp3" matches this
            // pattern.
            Assert.Single(m.select("display LIKE '%b.mp3%'"));

            // Values differing only by case are one artist.
            ArrayList artists = m.getDistinct("", "artist");
            // The values come back upper-cased and in ascending order, even though Beta was added
            // first.
            Assert.Equal(new object[] { "ALPHA", "BETA" }, artists.ToArray());
            // The first argument filters the items and the second names the column, so an empty
            // filter means all items.
            Assert.Equal(new object[] { "ONE" }, m.getDistinct("genre = 'Jazz'", "album").ToArray());
        }

        [Fact]
        public void rowsAndTotalsFollowTheItemsThroughRangesSortAndShuffle()
        {
            // Insert and InsertRange look at the player's loop, which needs the main form.
            using (new MainFormFixture())
            {
                medias m = sample();
                media region = make("R", "", "", "", "/music/r.mp3");
                region.m_bIsRegion = true;
                media d = make("Delta", "Four", "Pop", "4", "/music/d.mp3");
                m.AddRange(new media[] { region, d });
                // Seven entries go in, two of them the same region object, and the test expects 5
                // items with 300 = 5 × 60 in duration.
                m.InsertRange(0, new media[] { region, make("Gamma", "Three", "Pop", "3", "/music/g.mp3") });
                Assert.Equal(5, m.Count);
                Assert.Equal(300, m.m_lDuration);

                m.m_strSortByColumnName = "artist";
                m.Sort();
                m.randomize();
                // The item is found by reference after sort and shuffle, so its position no longer
                // matters.
                m.RemoveAt(m.IndexOf(d));
                Assert.Equal(new[] { "Gamma" }, m.select("genre = 'Pop'").Cast<media>().Select(x => x.m_strArtist));
                for (int i = 0; i < m.Count; i++)
                {
                    // Row i's uid column must hold item i's uid as a string, which proves the
                    // table followed every insert, sort, shuffle and removal.
                    Assert.Equal(((media)m[i]).m_uid.ToString(), m.m_DataTable.Rows[i]["uid"]);
                }
            }
        }

        [Fact]
        public void fileWithATitleTagButNoAlbumTagTakesTheAlbumFromItsFolder()
        {
            // The wav file sits in a folder named "Record", and the album is expected to come from
            // that folder because the file has no album tag.
            string strWav = MainFormFixture.makeWav(Path.Combine(MainFormFixture.makeFolder("tags"), "Band", "Record", "1 - x.wav"), 1);
            using (TagLib.File f = TagLib.File.Create(strWav))
            {
                f.Tag.Title = "Hymn";
                f.Save();
            }
            media m = new media();
            m.m_strPath = strWav;
            m.populateByTagLib();
            Assert.Equal("Record", m.m_strAlbum);
            // A media is expected to match criteria taken from itself.
            Assert.True(m.isMatchingCriteria(m));
        }

        [Fact]
        public void comparerOrdersByTheColumnAsked()
        {
            medias m = sample();
            m.m_strSortByColumnName = "track";
            m.Sort();
            // The track sort is numeric: a plain string sort would give "1", "10", "2".
            Assert.Equal(new[] { "1", "2", "10" }, new[] { ((media)m[0]).m_strTrack, ((media)m[1]).m_strTrack, ((media)m[2]).m_strTrack });

            // Sorting by path in descending order puts c first and a last.
            m.Sort(new mediacomparer("filepath", "desc"));
            Assert.Equal("/music/c.mp3", ((media)m[0]).m_strPath);
            Assert.Equal("/music/a.mp3", ((media)m[2]).m_strPath);
        }
    }
}
