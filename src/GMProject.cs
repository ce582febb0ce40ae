/*
 * Parses a Game Maker project file section by section and, in a second pass, writes it back with
 * one room's tiles, size and color replaced, or with a new room appended. ReadGMProject walks
 * settings, sounds, sprites, backgrounds, paths, scripts, fonts, timelines, objects, rooms, game
 * information and the resource tree in file order. Every byte goes through ReadByte, which decodes
 * with a seed-built swap table once the settings block supplies one. The first pass keeps only
 * tileset backgrounds, rooms, the tile and room counters and the resource tree; everything else is
 * read and dropped. WriteGMProject runs that pass and edits the room list from the main form's
 * loaded room. It then rereads the file with _write set, so each decoded byte is echoed into
 * _bytes while the rooms, tile counter and tree are spliced in, and re-encodes version 701 output
 * with a fresh random seed before saving.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace OcarinaRoomEditor {
    public class GMProject {
        /// <summary>
        /// Root of the resource tree built by ReadTree; its children are the top-level folders in
        /// the order the file lists them.
        /// </summary>
        private GMNode _root = new GMNode();
        /// <summary>
        /// Open only inside ReadGMProject's using block; every primitive read goes through ReadByte
        /// on this reader.
        /// </summary>
        private BinaryReader _reader;
        /// <summary>
        /// Only backgrounds whose tileset flag is set are added, each with Id set to its slot index
        /// in the file.
        /// </summary>
        private List<GMBackground> _backgrounds = new List<GMBackground>();
        /// <summary>
        /// Filled on the first pass only; WriteGMProject then edits or appends to it, and
        /// WriteRooms writes it out by Id.
        /// </summary>
        private List<GMRoom> _rooms = new List<GMRoom>();
        /// <summary>
        /// Tree passed to WriteGMProject; in the write pass WriteTree writes its children in place
        /// of the file's own tree.
        /// </summary>
        private GMNode _writeNode;
        /// <summary>
        /// Output buffer of the write pass: ReadByte appends each decoded byte here, and the room
        /// section, tile counter and tree are cut and rewritten around the echoed bytes.
        /// </summary>
        private List<byte> _bytes = new List<byte>();
        /// <summary>
        /// Next tile id counter; read from the file on the first pass and written back in its slot
        /// on the second.
        /// </summary>
        private int _lastTileId = 10000001;
        /// <summary>
        /// Number of room slots in the file, missing ones included, which is also the Id a newly
        /// added room receives.
        /// </summary>
        private int _lastRoomId;
        /// <summary>
        /// Null until a version 701 header supplies a non-negative seed; row 1 decodes while
        /// reading and row 0 encodes the saved output.
        /// </summary>
        private int[,] _swapTable;
        /// <summary>
        /// Absolute offset of the next byte in the file, advanced by ReadByte; it shifts each table
        /// lookup so the same stored byte decodes differently at each offset.
        /// </summary>
        private int _position;

        /// <summary>
        /// First version number of the settings block (530, 600 or 701); it picks the room record
        /// layout in WriteRooms and decides whether the output is re-encoded.
        /// </summary>
        private int _writeVersion;
        /// <summary>
        /// Set only for the second pass; makes ReadByte echo input into _bytes and switches rooms,
        /// tile counter and tree to their write paths.
        /// </summary>
        private bool _write;
        /// <summary>
        /// True when the target room already exists, so WriteRooms writes the same slot count
        /// instead of one more.
        /// </summary>
        private bool _overwrite;

        public GMNode RootNode {
            get { return _root; }
        }
        public List<GMBackground> Backgrounds {
            get { return _backgrounds; }
        }
        /// <summary>
        /// Room slot count from the last read; WriteGMProject uses it as the Id for an added room.
        /// </summary>
        public int LastRoomId {
            get { return _lastRoomId; }
        }

        /// <summary>
        /// All state is set by the read passes and WriteGMProject, not here.
        /// </summary>
        public GMProject(){}
        /// <summary>
        /// Sections must be read in exactly this order, since the stream is sequential and each
        /// reader leaves it at the start of the next section. A false from any reader has already
        /// shown a message and ends the read with false. The using block closes the file on every
        /// return path, the early ones included, and true is returned only after the tree section
        /// has been handled.
        /// </summary>
        public bool ReadGMProject(string filePath) {
            using (_reader = new BinaryReader(File.OpenRead(filePath))) {
                if (!ReadSettings()) return false;
                if (!ReadSounds()) return false;
                if (!ReadSprites()) return false;
                if (!ReadBackgrounds()) return false;
                if (!ReadPaths()) return false;
                if (!ReadScripts()) return false;
                if (!ReadFonts()) return false;
                if (!ReadTimelines()) return false;
                if (!ReadObjects()) return false;
                if (!ReadRooms()) return false;
                // The instance counter is read and, in the write pass, echoed unchanged.
                ReadInt();//last instance
                // In the write pass the tile counter just read has been echoed into _bytes; four
                // bytes starting five from the end are removed and the updated _lastTileId is
                // appended, so the output carries the new counter.
                if (_write) {
                    ReadInt(); //last tile

                    _bytes.RemoveRange(_bytes.Count - 5, 4);

                    WriteInt(_lastTileId);
                } else {
                    // On the first pass the counter is kept so new tiles can be numbered after it.
                    _lastTileId = ReadInt();
                }

                // Only 430, 600 and 620 are accepted here; 430 and 600 go straight to the game
                // information block, while 620 first has include entries, an extension list and a
                // 600 tag before it.
                int version = ReadInt();
                switch (version) {
                    case 430:
                    case 600:
                    case 620:
                        if (version != 620) {
                            ReadGameInfo(version);
                        } else {
                            // Each include entry must carry the tag 620; its strings, flags and
                            // the optional data-file int are read and dropped.
                            int includesCount = ReadInt();
                            for (int i = 0; i < includesCount; i++) {
                                version = ReadInt();
                                if (version != 620) {
                                    MessageBox.Show("Version check in includes data not supported.");
                                    return false;
                                }
                                ReadString();
                                ReadString();

                                ReadBool();
                                ReadInt();
                                if (ReadBool()) { //has data file?
                                    ReadInt();
                                }
                                ReadInt();
                                ReadString();

                                ReadBool();
                                ReadBool();
                                ReadBool();
                            }
                            // After the includes come a 700 tag with a list of extension names and
                            // then a 600 tag; any other tag value ends the read with a message.
                            version = ReadInt();
                            if (version != 700) {
                                MessageBox.Show("Version check before extensions data not supported.");
                                return false;
                            }
                            int extensionCount = ReadInt();
                            for (int i = 0; i < extensionCount; i++) {
                                ReadString();
                            }
                            version = ReadInt();
                            if (version != 600) {
                                MessageBox.Show("Version check before game information data not supported.");
                                return false;
                            }
                            // Passes 620 so ReadGameInfo reads its longer layout.
                            ReadGameInfo(620);
                        }
                        // Both branches meet here at the 500 tag that precedes the resource order
                        // names.
                        version = ReadInt();
                        if (version != 500) {
                            MessageBox.Show("Version check after game information data not supported.");
                            return false;
                        }
                        int resourceCount = ReadInt();
                        for (int i = 0; i < resourceCount; i++) {//resource order 
                            ReadString();
                        }
                        // The tree version decides the root count in ReadTree: 700 gives 12
                        // top-level nodes, 500 and 540 give 11.
                        version = ReadInt();
                        switch (version) {
                            case 500:
                            case 540:
                            case 700:
                                // These ints are skipped on the first pass and echoed unchanged in
                                // the write pass.
                                int nodeCount = ReadInt();
                                for (int i = 0; i < nodeCount; i++) {//fixup metadata? GM:Studio requires this it seems
                                    ReadInt();
                                }
                                // In the write pass the file's own tree is never read, so its
                                // bytes are neither consumed nor echoed, and the new tree from
                                // _writeNode ends the output.
                                if (_write) {
                                    WriteTree();
                                } else {
                                    ReadTree(version);
                                }
                                break;
                            default:
                                MessageBox.Show("Version check after game information 2 data not supported.");
                                return false;
                        }
                        break;
                    default:
                        MessageBox.Show("Version check before game information data not supported.");
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Checks the magic number and reads the settings block, keeping only the version in
        /// _writeVersion and, for 701, the seed that turns on decoding. The outer version picks
        /// among 530, 600 and 701 headers; an inner version picks among 530, 542, 600 and 702 field
        /// layouts. Any other value at either level shows a message and returns false.
        /// </summary>
        private bool ReadSettings() {
            int version = 0;
            if (ReadInt() != 1234321) {
                MessageBox.Show("Not a valid Game Maker project.");
                return false;
            }
            version = ReadInt();
            _writeVersion = version;
            switch (version) {
                case 530:
                case 600:
                case 701:
                    // A 530 header carries four extra id bytes; 600 has neither these nor the seed
                    // blocks.
                    if (version == 530) {
                        ReadBytes(4); //id
                    }
                    // A 701 header holds seed1Count ints, the real seed and seed2Count more ints;
                    // SetSeed runs before the second block, so that block and every later byte
                    // pass through the swap table.
                    if (version == 701) {
                        int seed1Count = ReadInt();
                        int seed2Count = ReadInt();
                        ReadBytes(seed1Count * 4); //seed 1 bytes
                        SetSeed(ReadInt()); //seed
                        ReadBytes(seed2Count * 4); //seed 2 bytes
                    }
                    //demo mode, or editor window props
                    ReadInt();
                    //Name
                    ReadBytes(16);
                    
                    // Inner layout tag; above 542 a copy flag is added, and 530 holds several raw
                    // byte runs where later layouts have typed fields.
                    version = ReadInt();
                    switch (version) {
                        case 530:
                        case 542:
                        case 600:
                        case 702:
                            //include files from settings
                            ReadBool(); //change on Include
                            if (version > 542) { //change on Copy
                                ReadBool();
                            }
                            ReadBool(); //delete on exit
                            ReadBool(); //give warnings

                            //error display
                            ReadInt(); //0: screen, 1: log file, 2: both
                            // 530 stores eight raw bytes where later layouts hold two flags and an
                            // int.
                            if (version == 530) {
                                ReadBytes(8); //colors?
                            }else{
                                ReadBool(); //abort on errors
                                ReadBool(); //treat uninitialized  args as 0
                                ReadInt(); //author ID
                            }
                            //auto include
                            ReadBool();
                            // The 530 layout here spans 24 bytes (two 8-byte runs and two ints);
                            // the others span 12 bytes as three ints.
                            if (version == 530) {
                                ReadBytes(8);
                                ReadInt();
                                ReadInt();
                                ReadBytes(8);
                            } else {
                                ReadInt();
                                ReadInt();
                                ReadInt();
                            }
                            //log errors
                            ReadBool();
                            if (version > 530) {
                                ReadBool(); //always show
                            }
                            ReadBool();
                            ReadBool();

                            ReadBool(); //copy to zip?
                            ReadBool(); //copy to ini?
                            if (version == 530) {
                                ReadBytes(8); //for windows and something else
                            }
                            if (version == 702) {
                                ReadBytes(8); //save ZIP
                            }

                            ReadInt(); //exe icon = -1,file = 2
                            ReadBool(); //provide exe icon file

                            // Icon blocks follow only when this int equals 2; each of the two
                            // blocks is a type int and, unless the type is -1, a length and that
                            // many bytes.
                            if (ReadInt() == 2) {
                                //exe icon file
                                int exeType = ReadInt();
                                if (exeType != -1) {
                                    ReadBytes(ReadInt());
                                }

                                //exe icon data
                                exeType = ReadInt();
                                if (exeType != -1) {
                                    ReadBytes(ReadInt());
                                }
                            }

                            //splash screen
                            if (ReadBool()) { //show splash screen of some kind
                                // A -1 type means no image, so no length or bytes follow.
                                int splashType = ReadInt();
                                if (splashType != -1) { //not missing
                                    ReadBytes(ReadInt()); //splash image
                                }
                            }

                            ReadBool(); //show custom splash
                            ReadInt(); //delay time, 0: games close when finished loading, 1000: 1sec, -1: wait until click
                            ReadBool(); //display errors in full screen? only windows
                            // Length-prefixed raw bytes, read without any string conversion.
                            int titleCount = ReadInt();
                            ReadBytes(titleCount); //game title image
                            ReadBool(); //enable info button
                            ReadBool(); //messege has security alert
                            ReadBool(); //enable voice message
                            ReadBool(); //enable back music
                            ReadString(); //window title
                            // Above 600, which here means 702, this field is a string; otherwise
                            // it is an int.
                            if (version > 600) {
                                ReadString();//other window info
                            } else {
                                ReadInt();
                            }
                            ReadDouble(); //play time in seconds - original version
                            ReadString(); //message file
                            int includeCount = ReadInt(); //include file count
                            for (int i = 0; i < includeCount; i++) {
                                ReadString(); //include file name
                                ReadString(); //include file contents
                            }
                            // 702 ends with four fixed 4-byte fields and four length-prefixed
                            // blocks; 542 and 600 end with a string list, an int and two flags;
                            // 530 ends with the include files.
                            if (version > 600) {
                                ReadBytes(4); //last changed date
                                ReadBytes(4); //last changed time
                                ReadBytes(4); //game id
                                ReadBytes(4); //defauly licence
                                
                                //other block of data
                                ReadBytes(ReadInt());
                                //other settings block of data 2
                                ReadBytes(ReadInt());
                                //other settings block of data 3
                                ReadBytes(ReadInt());
                                //end of file text
                                ReadBytes(ReadInt());


                            } else if(version > 530){
                                int aboutCount = ReadInt();
                                for (int i = 0; i < aboutCount; i++) {
                                    ReadString();//about status
                                }
                                ReadInt();//blank version system
                                ReadBool();//# windows support
                                ReadBool();//HTML5 support
                            }
                            return true;
                        default:
                            MessageBox.Show("Game maker version not supported.");
                            return false;
                    }
                default:
                    MessageBox.Show("Game maker version not supported.");
                    return false;
            }
        }
        /// <summary>
        /// Skips the sound section: a 400 tag, a slot count, and for each present slot a name and a
        /// record tagged 440 or 600. Version 440 always reads the size int but reads the data bytes
        /// only when the data file index is not -1; version 600 reads a size and bytes only when
        /// its flag is set.
        /// </summary>
        private bool ReadSounds() {
            int version = ReadInt();
            if (version != 400) {
                MessageBox.Show("Version check before sound data not supported.");
                return false;
            }
            int soundCount = ReadInt();
            for (int i = 0; i < soundCount; i++) {
                int dataFileIndex = -1;
                if (ReadBool()) {
                    ReadString(); //name
                    version = ReadInt();
                    switch (version) {
                        case 440:
                        case 600:
                            break;
                        default:
                            MessageBox.Show("Version check of sound data not supported.");
                            return false;
                    }
                    if (version == 440) {
                        dataFileIndex = ReadInt();
                    } else {
                        ReadInt(); //have soundFile
                    }
                    ReadString(); //file type
                    if (version == 440) {
                        int soundSize = ReadInt();
                        if (dataFileIndex != -1) {
                            ReadBytes(soundSize);
                        }
                        ReadBytes(8);
                        ReadBool();
                    } else {
                        ReadString(); //file name
                        if (ReadBool()) {
                            int soundSize = ReadInt();
                            ReadBytes(soundSize);
                        }
                        ReadInt(); //effects
                        ReadDouble(); //volume
                        ReadDouble(); //pan
                        ReadBool(); //preload
                    }
                } else {
                    //missing/no sound
                }
            }
            return true;
        }
        /// <summary>
        /// Skips sprites: each present slot is a 400 or 542 record whose fields differ by version,
        /// followed by a frame list in which a -1 marker means no size or image bytes follow.
        /// </summary>
        private bool ReadSprites() {
            int version = ReadInt();
            if (version != 400) {
                MessageBox.Show("Version check before sprite data not supported.");
                return false;
            }
            int spriteCount = ReadInt();
            for (int i = 0; i < spriteCount; i++) {
                if (ReadBool()) {
                    ReadString(); //name
                    version = ReadInt();
                    switch (version) {
                        case 400:
                        case 542:
                            break;
                        default:
                            MessageBox.Show("Version check in sprite data not supported.");
                            return false;
                    }
                    ReadInt(); //origin x
                    ReadInt(); //origin y
                    ReadInt(); //bounding box left
                    ReadInt(); //bounding box right
                    ReadInt(); //bounding box bottom
                    ReadInt(); //bounding box top
                    ReadBool(); //separate collision check for each frame
                    // The 542 record has two extra ints here, while 400 instead has two after the
                    // collision fields.
                    if (version > 400) {
                        ReadBool();//bounding box type, 0: automatic, 1: full image, 2: manual
                        ReadBool(); //not sure
                    }
                    ReadInt(); //collision mask check type, 0: precise, 1: rectangle
                    ReadBool(); //collision map check is 3d, 0: none, 1: 8 way directional
                    if (version == 400) {
                        ReadInt(); //alpha tolerance
                        ReadBool(); //separate mask checking
                    }
                    ReadInt(); //sprite width
                    ReadInt(); //sprite height
                    int textureCount = ReadInt(); //sprite textures count
                    for (int j = 0; j < textureCount; j++) {
                        if (ReadInt() != -1) { //index of texture?, -1 not set/missing
                            int imageSize = ReadInt();
                            ReadBytes(imageSize);
                        }
                    }
                } else {
                    //missing/no sprite
                }
            }
            return true;
        }
        /// <summary>
        /// Reads background slots and keeps only those whose tileset flag is set. Version 543
        /// records carry that flag and the tile grid fields; version 400 records carry alpha
        /// tolerance and transparency instead, so their tileset flag stays at the new object's
        /// initial value.
        /// </summary>
        private bool ReadBackgrounds() {
            int version = ReadInt();
            if (version != 400) {
                MessageBox.Show("Version check before background data not supported.");
                return false;
            }
            int backgroundCount = ReadInt();
            for (int i = 0; i < backgroundCount; i++) {
                if (ReadBool()) {
                    GMBackground background = new GMBackground();
                    // Id is the slot index, missing slots included; WriteGMProject compares it
                    // with the requested backgroundId.
                    background.Id = i;
                    background.Name = ReadString();
                    version = ReadInt();
                    switch (version) {
                        case 400:
                        case 543:
                            break;
                        default:
                            MessageBox.Show("Version check in background data not supported.");
                            return false;
                    }
                    ReadInt(); //width
                    ReadInt(); //height
                    ReadBool(); //is translucent
                    if (version > 400) {
                        ReadBool(); //has bad translucency value?
                        ReadBool(); //smooth edges
                        // The int read here decides whether this background is kept in
                        // _backgrounds.
                        background.UseAsTileset = ReadBool(); //preload
                        ReadInt(); //tile width
                        ReadInt(); //tile height
                        ReadInt(); //horizontal offset
                        ReadInt(); //vertical offset
                        ReadInt(); //horizontal seperation
                        ReadInt(); //vertical seperation
                    } else {
                        ReadBytes(4); //alpha tolerance
                        ReadBool(); //make transparent
                    }
                    if (ReadBool()) { //has data?
                        // A -1 data index skips the rest of this slot, so the background is not
                        // added even when it is flagged as a tileset.
                        if (ReadInt() == -1) continue;
                        int imageSize = ReadInt();
                        // When the conversion returns null the background keeps no image but is
                        // still added if it is a tileset.
                        Bitmap img = BitmapUtility.DataToBitmap(ReadBytes(imageSize));
                        if (img != null) {
                            background.Image = img;
                        }
                    }
                    if (background.UseAsTileset) {
                        _backgrounds.Add(background);
                    }
                } else {
                    //missing/no background
                }
            }
            return true;
        }
        /// <summary>
        /// Skips paths; each present slot must be version 530 and ends with a point count followed
        /// by three doubles, 24 bytes, per point.
        /// </summary>
        private bool ReadPaths() {
            int version = ReadInt();
            if (version != 420) {
                MessageBox.Show("Version check before path data not supported.");
                return false;
            }
            int pathCount = ReadInt();
            for (int i = 0; i < pathCount; i++) {
                if (ReadBool()) {
                    ReadString(); //name
                    version = ReadInt();
                    switch (version) {
                        case 530:
                            break;
                        default:
                            MessageBox.Show("Version check in path data not supported.");
                            return false;
                    }
                    ReadBool(); //smooth
                    ReadBool(); //closed
                    ReadInt(); //precision
                    ReadInt(); //backround room id
                    ReadInt(); //snap x
                    ReadInt(); //snap y
                    int pointCount = ReadInt();
                    for (int j = 0; j < pointCount; j++) {
                        ReadDouble(); //position on path
                        ReadDouble(); //x
                        ReadDouble(); //y
                    }
                } else {
                    //missing/no path
                }
            }
            return true;
        }
        /// <summary>
        /// Skips scripts: a name, a 400 tag and the code string for each present slot.
        /// </summary>
        private bool ReadScripts() {
            int version = ReadInt();
            if (version != 400) {
                MessageBox.Show("Version check before script data not supported.");
                return false;
            }
            int scriptCount = ReadInt();
            for (int i = 0; i < scriptCount; i++) {
                if (ReadBool()) {
                    ReadString(); //name
                    version = ReadInt();
                    if (version != 400) {
                        MessageBox.Show("Version check in script data not supported.");
                        return false;
                    }
                    ReadString(); //script block
                } else {
                    //missing/no script
                }
            }
            return true;
        }
        /// <summary>
        /// The section tag chooses between two separate layouts: 440 entries hold raw byte runs
        /// around a name with an optional 4-byte size, and 540 entries are named fonts with a size,
        /// style flags and a character range. Each entry's own tag must equal the section tag.
        /// </summary>
        private bool ReadFonts() {
            int version = ReadInt();
            switch (version) {
                case 440:
                    int fontCount = ReadInt(); //import fonts count
                    for (int i = 0; i < fontCount; i++) {
                        if (ReadBool()) {
                            ReadBytes(4); //width, height
                            version = ReadInt();
                            if (version != 440) {
                                MessageBox.Show("Version check in data file data not supported.");
                                return false;
                            }
                            ReadString(); //name
                            if (ReadBool()) { //system type
                                ReadBytes(4); //size
                            }
                            ReadBytes(16); //r g b a
                        }
                    }
                    return true;
                case 540:
                    int fontCount1 = ReadInt(); //import fonts count
                    for (int i = 0; i < fontCount1; i++) {
                        if (ReadBool()) {
                            ReadString(); //name
                            version = ReadInt();
                            if (version != 540) {
                                MessageBox.Show("Version check in font data not supported.");
                                return false;
                            }
                            ReadString(); //font name
                            ReadInt(); //size
                            ReadBool(); //bold
                            ReadBool(); //italic
                            ReadInt(); //range min
                            ReadInt(); //range max
                        }
                    }
                    return true;
                default:
                    MessageBox.Show("Version check before font data not supported.");
                    return false;
            }
        }
        /// <summary>
        /// Skips timelines; each moment is a step int followed by an action list parsed by
        /// ReadActions, and a failing list ends the whole read.
        /// </summary>
        private bool ReadTimelines() {
            int version = ReadInt();
            if (version != 500) {
                MessageBox.Show("Version check before timeline data not supported.");
                return false;
            }
            int timelineCount = ReadInt();
            for (int i = 0; i < timelineCount; i++) {
                if (ReadBool()) {
                    ReadString(); //name
                    version = ReadInt();
                    if (version != 500) {
                        MessageBox.Show("Version check in timeline data not supported.");
                        return false;
                    }
                    int momentCount = ReadInt(); //number of moments
                    for (int j = 0; j < momentCount; j++) {
                        ReadInt(); //step index
                        if (!ReadActions()) {
                            MessageBox.Show("Error loading actions.");
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Skips objects: after the fixed fields come 11 event groups, each a run of entries ended
        /// by a -1 event type, and every other entry is followed by an action list.
        /// </summary>
        private bool ReadObjects() {
            int version = ReadInt();
            if (version != 400) {
                MessageBox.Show("Version check before object data not supported.");
                return false;
            }
            int objectCount = ReadInt();
            for (int i = 0; i < objectCount; i++) {
                if (ReadBool()) {
                    ReadString(); //name
                    version = ReadInt();
                    if (version != 430) {
                        MessageBox.Show("Version check in object data not supported.");
                        return false;
                    }
                    ReadInt(); //sprite id 
                    ReadBool(); //solid
                    ReadBool(); //visible
                    ReadInt(); //depth
                    ReadBool(); //persistent
                    ReadInt(); //parent object
                    ReadInt(); //mask object
                    ReadBytes(4); //UNDO
                    for (int j = 0; j < 11; j++) {
                        bool done = false;
                        while (!done) {
                            int eventType = ReadInt();
                            if (eventType != -1) {
                                if (!ReadActions()) { //event block
                                    MessageBox.Show("Error loading actions.");
                                    return false;
                                }
                            } else {
                                done = true;
                            }
                        }
                    }
                } else {
                    //missing/no object
                }
            }
            return true;
        }
        /// <summary>
        /// Reads every present room record into a GMRoom with its parallaxes, views, instances and
        /// tiles. Version 541 records carry view port sizes and 520 records carry six tile grid
        /// ints near the end; WriteRooms writes the same two layouts, keyed on _writeVersion. In
        /// the write pass the records are still parsed, only to advance the stream, and are then
        /// replaced.
        /// </summary>
        private bool ReadRooms() {
            int oldStart = 0;
            int oldEnd = 0;
            int version = ReadInt();
            if (version != 420) {
                MessageBox.Show("Version check before room data not supported.");
                return false;
            }
            // Index into _bytes taken after the section tag is echoed; together with oldEnd it
            // bounds the echoed records cut in the write pass.
            oldStart = _bytes.Count - 1;
            int roomCount = ReadInt();
            for (int i = 0; i < roomCount; i++) {
                if (ReadBool()) { //not missing
                    GMRoom room = new GMRoom();
                    // Slot index counting missing slots, so Ids run from 0 to roomCount - 1 and
                    // WriteRooms can rebuild every slot by Id.
                    room.Id = i;
                    room.Name = ReadString();
                    version = ReadInt();
                    switch (version) {
                        case 520:
                        case 541:
                            break;
                        default:
                            MessageBox.Show("Version check before room data not supported.");
                            return false;
                    }
                    room.Caption = ReadString();
                    room.Width = ReadInt();
                    room.Height = ReadInt();
                    room.SnapX = ReadInt();
                    room.SnapY = ReadInt();
                    room.IsometricGrid = ReadBool();
                    room.Speed = ReadInt();
                    room.Persistent = ReadBool();
                    room.BackgroundColor = ReadInt();
                    room.DrawBackgroundColor = ReadBool();
                    room.CreationCode = ReadString();

                    // Entries are stored by position j, so Parallaxs needs room for as many as the
                    // file lists; WriteRooms later always writes eight.
                    int parallaxCount = ReadInt();
                    for (int j = 0; j < parallaxCount; j++) {
                        GMParallax parallax = new GMParallax();
                        parallax.Visible = ReadBool();
                        parallax.Foreground = ReadBool();
                        parallax.BackgroundId = ReadInt();
                        parallax.X = ReadInt();
                        parallax.Y = ReadInt();
                        parallax.TileHorizontally = ReadBool();
                        parallax.TileVertically = ReadBool();
                        parallax.HorizontalSpeed = ReadInt();
                        parallax.VerticalSpeed = ReadInt();
                        parallax.Stretch = ReadBool();
                        room.Parallaxs[j] = parallax;
                    }

                    room.EnableViews = ReadBool();

                    // Views are stored by position as well, and WriteRooms writes exactly eight
                    // back.
                    int viewCount = ReadInt();
                    for (int j = 0; j < viewCount; j++) {
                        GMView view = new GMView();
                        view.Enabled = ReadBool();
                        view.ViewX = ReadInt();
                        view.ViewY = ReadInt();
                        view.ViewWidth = ReadInt();
                        view.ViewHeight = ReadInt();
                        view.PortX = ReadInt();
                        view.PortY = ReadInt();
                        if (version > 520) {
                            view.PortWidth = ReadInt();
                            view.PortHeight = ReadInt();
                        }
                        view.HorizontalBorder = ReadInt();
                        view.VerticalBorder = ReadInt();
                        view.HorizontalSpeed = ReadInt();
                        view.VerticalSpeed = ReadInt();
                        view.ObjectToFollow = ReadInt();
                        room.Views[j] = view;
                    }

                    int instanceCount = ReadInt();
                    for (int j = 0; j < instanceCount; j++) {
                        GMInstance instance = new GMInstance();
                        instance.X = ReadInt();
                        instance.Y = ReadInt();
                        instance.ObjectId = ReadInt();
                        instance.Id = ReadInt();
                        instance.CreationCode = ReadString();
                        instance.Locked = ReadBool();
                        room.Instances.Add(instance);
                    }

                    // Tile ids are kept, so rooms other than the edited one are written back with
                    // their original ids unless WriteGMProject renumbers them.
                    int tileCount = ReadInt();
                    for (int j = 0; j < tileCount; j++) {
                        GMTile tile = new GMTile();
                        tile.X = ReadInt();
                        tile.Y = ReadInt();
                        tile.BackgroundId = ReadInt();
                        tile.BackgroundX = ReadInt();
                        tile.BackgroundY = ReadInt();
                        tile.Width = ReadInt();
                        tile.Height = ReadInt();
                        tile.Depth = ReadInt();
                        tile.Id = ReadInt();
                        tile.Locked = ReadBool();
                        room.Tiles.Add(tile);
                    }

                    room.RememberWindowSize = ReadBool();
                    room.EditorWidth = ReadInt();
                    room.EditorHeight = ReadInt();
                    room.ShowGrid = ReadBool();
                    room.ShowObjects = ReadBool();
                    room.ShowTiles = ReadBool();
                    room.ShowBackgrounds = ReadBool();
                    room.ShowForegrounds = ReadBool();
                    room.ShowViews = ReadBool();
                    room.DeleteUnderlyingObjects = ReadBool();
                    room.DeleteUnderlyingTiles = ReadBool();

                    if (version == 520) {
                        room.TileWidth = ReadInt();
                        room.TileHeight = ReadInt();
                        room.HorizontalSeperation = ReadInt();
                        room.VerticalSeperation = ReadInt();
                        room.HorizontalOffset = ReadInt();
                        room.VerticalOffset = ReadInt();
                    }
                    
                    room.CurrentTab = ReadInt();
                    room.ScrollBarX = ReadInt();
                    room.ScrollBarY = ReadInt();
                    // Only the first pass collects rooms; the write pass must not add them again
                    // to the already edited list.
                    if (!_write) {
                        _rooms.Add(room);
                    }
                } else {
                    //missing/no room
                }
            }
            oldEnd = _bytes.Count - 1;
            // Counts slots, present or missing, so a new room's Id lands just past the last slot.
            _lastRoomId = roomCount;
            // In the write pass the echoed room records are cut from _bytes and replaced by the
            // count of slots that WriteRooms writes, missing ones included, and the records in
            // _rooms.
            if (_write) {
                _bytes.RemoveRange(oldStart, oldEnd - oldStart);
                // With 5 slots read and a new room added, 6 is written and WriteRooms fills slots
                // 0 to 5; when overwriting, 5 is written.
                WriteInt(_overwrite ? _lastRoomId : _lastRoomId + 1);
                WriteRooms();
                return true;
            } else {
                return true;
            }
        }
        /// <summary>
        /// Skips one action list: a 400 tag, then for each action a 440 tag, fixed ints and flags,
        /// two strings, an arg type list, the who and relative fields, and an argument list.
        /// Arguments are read as strings while the action index a is below argCount, and as
        /// length-prefixed byte runs otherwise.
        /// </summary>
        private bool ReadActions() {
            int version = ReadInt();
            if (version != 400) {
                MessageBox.Show("Version check before action data not supported.");
                return false;
            }
            int actionCount = ReadInt();
            for (int a = 0; a < actionCount; a++) {
                version = ReadInt();
                if (version != 440) {
                    MessageBox.Show("Version check in action data not supported.");
                    return false;
                }
                ReadInt(); //library id
                ReadInt(); //action id
                ReadInt(); //kind
                ReadInt(); //question, 1: yes, 0: no
                ReadBool(); //can be relative
                ReadBool(); //applies to object/other
                ReadInt(); //execution type, 1: function, 2: code, 3: all?
                ReadString(); //function, or code name
                ReadString(); //code string
                int argCount = ReadInt(); //used arg counts - added later
                // The array is used only for its length; the type ints themselves are dropped.
                int[] argTypes = new int[ReadInt()]; //arg types
                for (int i = 0; i < argTypes.Length; i++) {
                    ReadInt(); //arg types
                }
                ReadInt(); //who
                ReadBool(); //relative
                int argumentsCount = ReadInt();
                for (int j = 0; j < argumentsCount; j++) {
                    if (a < argCount) {
                        ReadString();
                    } else {
                        int imageSize = ReadInt();
                        ReadBytes(imageSize);
                    }
                }
                ReadBool(); //not? - added later                
            }
            return true;
        }
        /// <summary>
        /// Skips the game information block; layouts above 430 add a string, four ints and four
        /// flags before the final text string.
        /// </summary>
        private void ReadGameInfo(int version) {
            ReadInt();
            ReadBool();
            if (version > 430) {
                ReadString();
                ReadInt();
                ReadInt();
                ReadInt();
                ReadInt();
                ReadBool();
                ReadBool();
                ReadBool();
                ReadBool();
            }
            ReadString();
        }
        /// <summary>
        /// Builds the resource tree under _root in pre-order: each node is read as node type,
        /// resource type, index, name and child count, and its children follow at once in the
        /// stream.
        /// </summary>
        private void ReadTree(int version) {
            int rootCount = version > 540 ? 12 : 11;
            for (int i = 0; i < rootCount; i++) {
                GMNode node = new GMNode();
                node.NodeType = ReadInt();
                node.ResourceType = ReadInt();
                node.ResourceIndex = ReadInt();
                node.Name = ReadString();
                node.ChildCount = ReadInt();
                node = SetNode(node);
                if (node.ChildCount > 0) {
                    ReadRecursive(node.ChildCount, node);
                }
                _root.Nodes.Add(node);
            }
        }
        /// <summary>
        /// Reads count sibling nodes and attaches each to parent only after its own subtree has
        /// been read, so the stream order and the tree order match.
        /// </summary>
        private void ReadRecursive(int count, GMNode parent) {
            for (int i = 0; i < count; i++) {
                GMNode node = new GMNode();
                node.NodeType = ReadInt();
                node.ResourceType = ReadInt();
                node.ResourceIndex = ReadInt();
                node.Name = ReadString();
                node.ChildCount = ReadInt();
                node = SetNode(node);
                if (node.ChildCount > 0) {
                    ReadRecursive(node.ChildCount, node);
                }
                parent.Nodes.Add(node);
            }
        }
        /// <summary>
        /// Nodes with resource type 4 that are not node type 1 or 2 get the room.png image and
        /// green text; every node displays its Name.
        /// </summary>
        private GMNode SetNode(GMNode node) {
            //set pictures and colors
            if (node.ResourceType == 4 && node.NodeType != 2 && node.NodeType != 1) {
                node.ImageKey = "room.png";
                node.SelectedImageKey = "room.png";
                node.ForeColor = System.Drawing.Color.Green;
            }
            node.Text = node.Name;
            return node;
        }
        /// <summary>
        /// The single point where file bytes are consumed. With a swap table the byte is mapped
        /// through row 1 and shifted back by its file offset, so (table1[c] - p) &amp; 255 undoes
        /// the writer's table0[(b + p) &amp; 255]; for b = 10 at p = 5 the writer stores
        /// table0[15], row 1 maps that back to 15, and 15 - 5 = 10. In the write pass the decoded
        /// value is appended, so _bytes holds plain bytes.
        /// </summary>
        private byte ReadByte() {
            int val = _reader.ReadByte();
            if (_swapTable != null) {
                // & binds more loosely than -, so the whole difference is wrapped into 0..255; for
                // example 3 - 5 becomes 254.
                val = _swapTable[1, val] - _position & 255;
            }
            if (_write) {
                WriteByte(val);
            }
            // Counts every byte, header included, so offsets line up with the ones the writer
            // uses.
            _position++;
            return (byte)val;
        }
        /// <summary>
        /// Flags are stored as 4-byte ints; any non-zero value reads as true.
        /// </summary>
        private bool ReadBool() {
            int val = ReadInt();
            if (val != 0) return true;
            return false;
        }
        private byte[] ReadBytes(int count) {
            byte[] buffer = new byte[count];
            for (int i = 0; i < count; i++) {
                buffer[i] = ReadByte();
            }
            return buffer;
        }
        /// <summary>
        /// Four bytes through ReadByte, assembled by BitConverter in the machine's byte order
        /// (little-endian on usual Windows hosts), matching WriteInt.
        /// </summary>
        private int ReadInt() {
            byte[] buffer = new byte[4];
            for (int i = 0; i < 4; i++) {
                buffer[i] = ReadByte();
            }
            return BitConverter.ToInt32(buffer, 0);
        }
        /// <summary>
        /// Eight bytes through ReadByte, assembled as a double in the same byte order.
        /// </summary>
        private double ReadDouble() {
            byte[] buffer = new byte[8];
            for (int i = 0; i < 8; i++) {
                buffer[i] = ReadByte();
            }
            return BitConverter.ToDouble(buffer, 0);
        }
        /// <summary>
        /// Length-prefixed; each byte becomes the char with the same code, the Latin-1 mapping that
        /// WriteString uses, so names round-trip. A length of 0 gives an empty string.
        /// </summary>
        private string ReadString() {
            int length = ReadInt();
            char[] buffer = new char[length];
            for (int i = 0; i < length; i++) {
                buffer[i] = (char)ReadByte();
            }
            return new string(buffer);
        }
        /// <summary>
        /// A negative seed switches decoding off; any other seed rebuilds the table.
        /// </summary>
        private void SetSeed(int seed) {
            if (seed >= 0) {
                _swapTable = GenerateSwapTable(seed);
            } else {
                _swapTable = null;
            }
        }
        /// <summary>
        /// Builds a byte permutation from the seed. Row 0 is the forward map used when writing and
        /// row 1 is its inverse, used when reading. For seed 3328, step = 6 + 78 = 84 and offset =
        /// 3328 / 250 = 13.
        /// </summary>
        private int[,] GenerateSwapTable(int seed) {
            int[,] swapTable = new int[2, 256];
            // step lies between 6 and 255, and offset grows by one for every 250 seed values.
            int step = 6 + seed % 250;
            int offset = seed / 250;
            for (int i = 0; i < 256; i++) {
                swapTable[0, i] = i;
            }
            // 10000 swaps of adjacent entries; index1 ranges from 1 to 254, so entry 0 never moves
            // and entry 255 can only be swapped down.
            for (int j = 1; j < 10001; j++) {
                int index1 = 1 + (j * step + offset) % 254;
                int swap = swapTable[0, index1];
                swapTable[0, index1] = swapTable[0, index1 + 1];
                swapTable[0, index1 + 1] = swap;
            }
            // Fills the inverse row; it starts at 1 because entry 0 maps to itself and row 1 index
            // 0 already holds 0.
            for (int i = 1; i < 256; i++) {
                swapTable[1, swapTable[0, i]] = i;
            }
            return swapTable;
        }

        //writing
        public void WriteGMProject(string filePath, GMNode node, int backgroundId, int roomId, string name, int lowerDepth, int upperDepth, bool refactor) {
            // Two passes over the same file: the first, with _write false, gathers backgrounds,
            // rooms and counters; the edits below change _rooms; the second rereads with _write
            // true to rebuild the file in _bytes. _writeNode is set first so the second pass can
            // write it as the tree.
            bool found = false;
            _writeNode = node;

            // First pass fills _backgrounds, _rooms, _lastTileId and _lastRoomId.
            ReadGMProject(filePath);


            // The target background must be one of the tileset backgrounds kept by
            // ReadBackgrounds, matched by slot index.
            foreach (GMBackground background in _backgrounds) {
                if (background.Id == backgroundId) {
                    found = true;
                    break;
                }
            }
            if (!found) {
                MessageBox.Show("The selected background does not exist within the project. Room export failed.");
                return;
            }
            found = false;

            // An existing room with the requested Id is edited in place: its tiles, size and color
            // come from the loaded room, and _overwrite keeps the slot count unchanged.
            foreach (GMRoom room in _rooms) {
                if (room.Id == roomId) {
                    _overwrite = true;
                    room.Tiles = MainForm.LoadedRoom.GetGMTiles(_lastTileId, backgroundId, lowerDepth, upperDepth);
                    room.Width = MainForm.LoadedRoom.Width;
                    room.Height = MainForm.LoadedRoom.Height;
                    // Packs R, G and B little-endian into an int with a zero top byte; for example
                    // RGB(255, 128, 0) gives 0x000080FF = 33023.
                    room.BackgroundColor = BitConverter.ToInt32(new byte[] { MainForm.LoadedRoom.RoomColor.R, MainForm.LoadedRoom.RoomColor.G, MainForm.LoadedRoom.RoomColor.B, 0 }, 0);
                    // The saved tile counter becomes the Id of the final tile in the generated
                    // list.
                    _lastTileId = room.Tiles[room.Tiles.Count - 1].Id;
                    found = true;
                    break;
                }
            }
            // Otherwise a new room takes Id _lastRoomId, the slot just past the last one, and
            // fields not set here keep GMRoom's initial values.
            if (!found) {
                _overwrite = false;
                GMRoom newRoom = new GMRoom();
                newRoom.Id = _lastRoomId;
                newRoom.Name = name;
                newRoom.Width = MainForm.LoadedRoom.Width;
                newRoom.Height = MainForm.LoadedRoom.Height;
                newRoom.BackgroundColor = BitConverter.ToInt32(new byte[] { MainForm.LoadedRoom.RoomColor.R, MainForm.LoadedRoom.RoomColor.G, MainForm.LoadedRoom.RoomColor.B, 0 }, 0);
                newRoom.Tiles = MainForm.LoadedRoom.GetGMTiles(_lastTileId, backgroundId, lowerDepth, upperDepth);
                _lastTileId = newRoom.Tiles[newRoom.Tiles.Count - 1].Id;
                _rooms.Add(newRoom);
            }

            // Renumbers every tile in every room from 10000001 upward, room by room in _rooms
            // order.
            if (refactor) {
                int tileId = 10000001;
                foreach (GMRoom room in _rooms) {
                    foreach (GMTile tile in room.Tiles) {
                        tile.Id = tileId;
                        tileId++;
                    }
                }
            }

            // Resets for the second pass: the buffer is emptied, decoding stays off until
            // ReadSettings reads the seed again, and offsets restart at 0.
            _bytes.Clear();
            _swapTable = null;
            _position = 0;
            _write = true;
            if (ReadGMProject(filePath)) {
                // Version 701 output is re-encoded: the magic and version ints are copied plain,
                // the old seed block is dropped, and a new random seed block is built in front of
                // the body.
                if (_writeVersion == 701) {
                    _swapTable = null;
                    List<byte> encoded = new List<byte>();
                    encoded.AddRange(_bytes.GetRange(0, 4));//first int
                    encoded.AddRange(_bytes.GetRange(4, 4));//second int
                    int oldSeed1Count = BitConverter.ToInt32(_bytes.GetRange(8, 4).ToArray(), 0);
                    int oldSeed2Count = BitConverter.ToInt32(_bytes.GetRange(12, 4).ToArray(), 0);
                    // Old header size: 20 bytes for the magic, version, two counts and seed, plus
                    // the two seed runs; counts 200 and 300 give 800 + 1200 + 20 = 2020.
                    int oldStart = oldSeed1Count * 4 + oldSeed2Count * 4 + 20;
                    _bytes.RemoveRange(0, oldStart); //remove seeds
                    Random rnd = new Random();
                    // Counts fall in 123..3122 and 231..3230, so the body's start offset differs
                    // from save to save.
                    int seed1Count = rnd.Next(3000) + 123;
                    int seed2Count = rnd.Next(3000) + 231;
                    int seedStart = seed1Count * 4 + seed2Count * 4 + 20;
                    encoded.AddRange(BitConverter.GetBytes(seed1Count));//new seed count 1
                    encoded.AddRange(BitConverter.GetBytes(seed2Count));//new seed count 2
                    while (seed1Count-- > 0) {
                        encoded.AddRange(BitConverter.GetBytes(rnd.Next(3000)));//seed count 1
                    }
                    // The seed falls in 3328..28927 and is never negative, so SetSeed always
                    // builds a table from it.
                    int seed = rnd.Next(25600) + 3328;
                    encoded.AddRange(BitConverter.GetBytes(seed));//real seed
                    // Installs the new table; its row 0 encodes the body below.
                    SetSeed(seed);
                    while (seed2Count-- > 0) {
                        encoded.AddRange(BitConverter.GetBytes(rnd.Next(3000)));//seed count 2
                    }
                    for (int i = 0; i < _bytes.Count; i++) {
                        // Each plain byte b at output offset p = i + seedStart is stored as
                        // table0[(b + p) & 255], the inverse of what ReadByte does with row 1.
                        encoded.Add((byte)_swapTable[0, _bytes[i] + (i + seedStart) & 255]);
                    }
                    _bytes.Clear();
                    _bytes = encoded;
                }
                try {
                    // Any failure while writing is rethrown as a plain Exception carrying the same
                    // message.
                    File.WriteAllBytes(filePath, _bytes.ToArray());
                } catch (Exception e) {
                    throw new Exception(e.Message);
                }
            }
        }
        /// <summary>
        /// Writes room slots 0 to count - 1 by Id: a false flag for an Id with no room, otherwise
        /// the full record in the layout chosen by _writeVersion.
        /// </summary>
        private void WriteRooms() {
            int count = _lastRoomId;
            if (!_overwrite) {
                count++;
            }
            for (int i = 0; i < count; i++) {
                GMRoom room = _rooms.Find(r => r.Id == i);
                if (room == null) {
                    WriteBool(false);
                } else {
                    WriteBool(true);
                    WriteString(room.Name);
                    // 530 files get the 520 layout with the tile grid ints; 600 and 701 files get
                    // 541 with view port sizes.
                    if (_writeVersion == 530) {
                        WriteInt(520);
                    } else {
                        WriteInt(541);
                    }
                    WriteString(room.Caption);
                    WriteInt(room.Width);
                    WriteInt(room.Height);
                    WriteInt(room.SnapX);
                    WriteInt(room.SnapY);
                    WriteBool(room.IsometricGrid);
                    WriteInt(room.Speed);
                    WriteBool(room.Persistent);
                    WriteInt(room.BackgroundColor);
                    WriteBool(room.DrawBackgroundColor);
                    WriteString(room.CreationCode);
                    // Always eight entries read by index 0..7, so each room's Parallaxs and Views
                    // must hold eight non-null items.
                    WriteInt(8);//parallax count
                    for (int j = 0; j < 8; j++) {
                        WriteBool(room.Parallaxs[j].Visible);
                        WriteBool(room.Parallaxs[j].Foreground);
                        WriteInt(room.Parallaxs[j].BackgroundId);
                        WriteInt(room.Parallaxs[j].X);
                        WriteInt(room.Parallaxs[j].Y);
                        WriteBool(room.Parallaxs[j].TileHorizontally);
                        WriteBool(room.Parallaxs[j].TileVertically);
                        WriteInt(room.Parallaxs[j].HorizontalSpeed);
                        WriteInt(room.Parallaxs[j].VerticalSpeed);
                        WriteBool(room.Parallaxs[j].Stretch);
                    }
                    WriteBool(room.EnableViews);
                    WriteInt(8);//view count
                    for (int j = 0; j < 8; j++) {
                        WriteBool(room.Views[j].Enabled);
                        WriteInt(room.Views[j].ViewX);
                        WriteInt(room.Views[j].ViewY);
                        WriteInt(room.Views[j].ViewWidth);
                        WriteInt(room.Views[j].ViewHeight);
                        WriteInt(room.Views[j].PortX);
                        WriteInt(room.Views[j].PortY);
                        // Must agree with the record version written above: port sizes appear only
                        // in the 541 layout.
                        if (_writeVersion > 530) {
                            WriteInt(room.Views[j].PortWidth);
                            WriteInt(room.Views[j].PortHeight);
                        }
                        WriteInt(room.Views[j].HorizontalBorder);
                        WriteInt(room.Views[j].VerticalBorder);
                        WriteInt(room.Views[j].HorizontalSpeed);
                        WriteInt(room.Views[j].VerticalSpeed);
                        WriteInt(room.Views[j].ObjectToFollow);
                    }
                    WriteInt(room.Instances.Count);
                    for (int j = 0; j < room.Instances.Count; j++) {
                        WriteInt(room.Instances[j].X);
                        WriteInt(room.Instances[j].Y);
                        WriteInt(room.Instances[j].ObjectId);
                        WriteInt(room.Instances[j].Id);
                        WriteString(room.Instances[j].CreationCode);
                        WriteBool(room.Instances[j].Locked);
                    }
                    WriteInt(room.Tiles.Count);
                    for (int j = 0; j < room.Tiles.Count; j++) {
                        WriteInt(room.Tiles[j].X);
                        WriteInt(room.Tiles[j].Y);
                        WriteInt(room.Tiles[j].BackgroundId);
                        WriteInt(room.Tiles[j].BackgroundX);
                        WriteInt(room.Tiles[j].BackgroundY);
                        WriteInt(room.Tiles[j].Width);
                        WriteInt(room.Tiles[j].Height);
                        WriteInt(room.Tiles[j].Depth);
                        WriteInt(room.Tiles[j].Id);
                        WriteBool(room.Tiles[j].Locked);
                    }
                    WriteBool(room.RememberWindowSize);
                    WriteInt(room.EditorWidth);
                    WriteInt(room.EditorHeight);
                    WriteBool(room.ShowGrid);
                    WriteBool(room.ShowObjects);
                    WriteBool(room.ShowTiles);
                    WriteBool(room.ShowBackgrounds);
                    WriteBool(room.ShowForegrounds);
                    WriteBool(room.ShowViews);
                    WriteBool(room.DeleteUnderlyingObjects);
                    WriteBool(room.DeleteUnderlyingTiles);
                    // Tile grid ints appear only in the 520 layout written for 530 files.
                    if (_writeVersion == 530) {
                        WriteInt(room.TileWidth);
                        WriteInt(room.TileHeight);
                        WriteInt(room.HorizontalSeperation);
                        WriteInt(room.VerticalSeperation);
                        WriteInt(room.HorizontalOffset);
                        WriteInt(room.VerticalOffset);
                    }
                    WriteInt(room.CurrentTab);
                    WriteInt(room.ScrollBarX);
                    WriteInt(room.ScrollBarY);
                }
            }
        }
        /// <summary>
        /// Writes each top-level child of _writeNode and its subtree in the pre-order layout
        /// ReadTree reads, taking the child count from the live Nodes collection rather than from
        /// ChildCount.
        /// </summary>
        private void WriteTree() {
            for (int i = 0; i < _writeNode.Nodes.Count; i++) {
                GMNode node = _writeNode.Nodes[i] as GMNode;
                WriteInt(node.NodeType);
                WriteInt(node.ResourceType);
                WriteInt(node.ResourceIndex);
                WriteString(node.Name);
                WriteInt(node.Nodes.Count);
                if (node.Nodes.Count > 0) {
                    WriteRecursive(node);
                }
            }
        }
        /// <summary>
        /// Same record layout as WriteTree, applied to each child of parent before moving to its
        /// next sibling.
        /// </summary>
        private void WriteRecursive(GMNode parent) {
            for (int i = 0; i < parent.Nodes.Count; i++) {
                GMNode node = (GMNode)parent.Nodes[i];
                WriteInt(node.NodeType);
                WriteInt(node.ResourceType);
                WriteInt(node.ResourceIndex);
                WriteString(node.Name);
                WriteInt(node.Nodes.Count);
                if (node.Nodes.Count > 0) {
                    WriteRecursive(node);
                }
            }
        }
        /// <summary>
        /// Keeps only the low 8 bits; ReadByte passes values already in 0..255.
        /// </summary>
        private void WriteByte(int b) {
            _bytes.Add((byte)b);
        }
        /// <summary>
        /// Mirrors ReadBool: writes 1 for true and 0 for false as a 4-byte int.
        /// </summary>
        private void WriteBool(bool b) {
            if (b) {
                WriteInt(1);
            } else {
                WriteInt(0);
            }
        }
        /// <summary>
        /// BitConverter gives the machine's byte order, matching ReadInt.
        /// </summary>
        private void WriteInt(int integer) {
            byte[] bytes = BitConverter.GetBytes(integer);
            for (int i = 0; i < bytes.Length; i++) {
                WriteByte(bytes[i]);
            }
        }
        /// <summary>
        /// Code page 28591 is ISO-8859-1, one byte per char, so the prefixed char count equals the
        /// byte count and matches ReadString.
        /// </summary>
        private void WriteString(string text) {
            WriteInt(text.Length);
            byte[] bytes = System.Text.Encoding.GetEncoding(28591).GetBytes(text);
            for (int i = 0; i < bytes.Length; i++) {
                WriteByte(bytes[i]);
            }
        }
    }
}
