/*
 * Tests drive the real program end to end by running its Main inside this process against a
 * registry and file tree built under a temporary folder. Each test seeds registry keys and empty
 * files with the helpers, calls Run with the program's three arguments, and then checks the
 * console text and which keys, files and folders remain. The static constructor must run before
 * any Run call: it redirects the Mono registry and puts the stub programs on PATH. Tests that show
 * message boxes answer them from the test thread through external commands.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace ACUBEFileCtrlRemoveRaldador.Tests
{
    // 프로그램의 Main을 사용자가 입력하는 인자로 이 프로세스 안에서 실행한다 (Mono 레지스트리는 프로세스마다 캐시됨).
    // 한 클래스의 테스트는 하나씩 실행되며, 각 테스트는 새 임시 작업 폴더에서 실행한다.
    public class RemoveRaldadorTests
    {
        const string OcxId = "{B84E12B0-B248-4371-A95A-EC943670DCFC}";
        const string OcxDerivedId = "{686F2396-6C2A-4b5b-9B8F-20ACFD06A191}";
        const string Uninstall = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
        const string Quavilor = @"SOFTWARE\Wow6432Node\Quavilor SDS\ACUBE FileCtrl2";
        const string Downloaded = @"C:\Windows\Downloaded Program Files\";

        /// <summary>
        /// Created once per process; the registry folder and every test's working folder live under
        /// it.
        /// </summary>
        static readonly string Temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        /// <summary>
        /// The program is expected next to the test assembly, and ExecuteAssembly loads it from
        /// this path.
        /// </summary>
        static readonly string Exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ACUBEFileCtrlRemoveRaldador.exe");
        /// <summary>
        /// A new instance is made for each test, so each test gets its own folder under Temp.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Temp, Path.GetRandomFileName())).FullName;

        static RemoveRaldadorTests()
        {
            // HKLM/HKCR은 임시 폴더에 (HKCU의 HOME은 Mono가 시작할 때 읽으므로 테스트 명령이 지정), regsvr32.exe는 stubs/의 대체 프로그램.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Temp, "registry"));
            // Walks up from the output folder until a folder holding stubs/ is found.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                // BaseDirectory ends with a separator, and without the trim GetDirectoryName would
                // only drop that separator and return the same folder forever.
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            // Uses ':' as the separator, as on Unix, and puts stubs first so its programs are
            // found before any others of the same name.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        public RemoveRaldadorTests()
        {
            // Relative paths the program uses resolve inside this test's own folder.
            Directory.SetCurrentDirectory(dir);
        }

        // Main을 실행하고 콘솔 출력을 돌려준다. 메시지 박스는 answer가 답하며, 1분 안에 끝나지 않거나 예외로 끝나면 실패.
        static string Run(Action answer, params string[] args)
        {
            // Console output is captured process-wide, so only one Run should be active at a time.
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            Exception error = null;
            try
            {
                // Main runs on its own thread so the test thread stays free to answer message
                // boxes while Main waits on them.
                Thread main = new Thread(() =>
                {
                    // An exception thrown by Main is stored rather than lost on the worker thread,
                    // and it is checked after Join.
                    try { AppDomain.CurrentDomain.ExecuteAssembly(Exe, args); }
                    catch (Exception e) { error = e; }
                }) { IsBackground = true };
                main.Start();
                // answer runs after Main has started and blocks until it has dealt with each
                // dialog it expects.
                answer?.Invoke();
                // The failure message includes everything printed so far, to show where Main
                // stopped.
                Assert.True(main.Join(60000), "Main이 1분 안에 끝나지 않았습니다.\n" + output);
                Assert.Null(error);
            }
            finally
            {
                // Restored even when an assertion throws, so later tests do not write into this
                // test's buffer.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        // 명령을 실행한다 (xdotool로 메시지 박스를 찾거나 키를 누르고, chattr로 파일을 보호한다).
        static void Command(string args)
        {
            // Wrapping in timeout bounds each command at 60 seconds; an expired timeout gives a
            // nonzero exit code and so fails the assertion below.
            Process p = Process.Start(new ProcessStartInfo("timeout", "60 " + args) { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        string MakeFile(string name)
        {
            string path = Path.Combine(dir, name);
            // Parent folders are created first so nested names work; the file is left empty.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "");
            return path;
        }

        static void MakeKey(RegistryKey root, string key, string name = null, string value = null)
        {
            // CreateSubKey also creates missing parent keys and opens a key that already exists,
            // so two calls on one key (as with UninstallString and InstallLocation) add values to
            // it.
            using (RegistryKey k = root.CreateSubKey(key))
            {
                // An empty name sets the key's default value, which is how the InprocServer32 and
                // LocalServer32 paths are stored here.
                if (name != null) k.SetValue(name, value);
            }
        }

        static bool KeyExists(RegistryKey root, string key)
        {
            // OpenSubKey yields null for a missing key, which is what false means here.
            using (RegistryKey k = root.OpenSubKey(key)) return k != null;
        }

        [Fact]
        public void RemovesOcxLeftoversAndExeInstall()
        {
            string ocx = MakeFile("ocx\\AcubeFileCtrl.ocx");
            string inf = MakeFile("ocx\\ACUBEFileCtrl.inf");
            string wowOcx = MakeFile("wow\\AcubeFileCtrl.ocx");
            string wowInf = MakeFile("wow\\ACUBEFileCtrl.inf");
            MakeKey(Registry.ClassesRoot, @"CLSID\" + OcxId + @"\InprocServer32", "", ocx);
            MakeKey(Registry.ClassesRoot, @"WOW6432Node\CLSID\" + OcxDerivedId + @"\InprocServer32", "", wowOcx);
            MakeKey(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Ext\Stats\" + OcxId);
            MakeKey(Registry.LocalMachine, @"SOFTWARE\Microsoft\Code Store Database\Distribution Units\" + OcxDerivedId);
            string[] leftovers = { Downloaded + "AcubeFileCtrl.ocx", Downloaded + "AcubeFileCtrl.inf",
                                   Downloaded + "AcubeFileCtrlOnEx\\AcubeFileCtrl.ocx", Downloaded + "AcubeFileCtrlOnEx\\AcubeFileCtrl.inf" };
            foreach (string leftover in leftovers) MakeFile(leftover);
            string setup = Path.GetDirectoryName(MakeFile("setup/setup.exe"));
            string install = Path.GetDirectoryName(MakeFile("install/ACUBEFileCtrl.exe"));
            string exeId = "{0B510C9B-D470-46e3-AA01-954418ED056D}";
            MakeKey(Registry.LocalMachine, Uninstall + exeId, "UninstallString", "\"" + setup + "/setup.exe\" UNINSTALL");
            MakeKey(Registry.LocalMachine, Uninstall + exeId, "InstallLocation", install);
            MakeKey(Registry.LocalMachine, Quavilor);

            // In the empty-argument test the third argument alone is "Y" and Silent Mode is what
            // turns on, so here only Silent Mode is set; no answer callback is given because no
            // boxes are expected.
            string output = Run(null, "N", "N", "Y");

            // Checks that the output never contains "unRegisterDLL", beyond the file and key
            // checks below.
            Assert.DoesNotContain("unRegisterDLL", output);
            foreach (string file in new[] { ocx, inf, wowOcx, wowInf }) Assert.False(File.Exists(file), file);
            foreach (string leftover in leftovers) Assert.False(File.Exists(leftover), leftover);
            Assert.False(Directory.Exists(setup));
            Assert.False(Directory.Exists(install));
            Assert.False(KeyExists(Registry.ClassesRoot, @"CLSID\" + OcxId));
            Assert.False(KeyExists(Registry.ClassesRoot, @"WOW6432Node\CLSID\" + OcxDerivedId));
            Assert.False(KeyExists(Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Ext\Stats\" + OcxId));
            Assert.False(KeyExists(Registry.LocalMachine, @"SOFTWARE\Microsoft\Code Store Database\Distribution Units\" + OcxDerivedId));
            Assert.False(KeyExists(Registry.LocalMachine, Uninstall + exeId));
            Assert.False(KeyExists(Registry.LocalMachine, Quavilor));
        }

        [Fact]
        public void MissingOcxFileProtectedOcxFileAndMissingInstallLocation()
        {
            // A LocalServer32 key that points at a file that does not exist; the test expects the
            // message about it and the key to be removed anyway.
            MakeKey(Registry.ClassesRoot, @"CLSID\" + OcxId + @"\LocalServer32", "", Path.Combine(dir, "none\\AcubeFileCtrl.ocx"));
            // 삭제할 수 없는 OCX 파일 (권한 없음)
            string ocx = MakeFile("ocx\\AcubeFileCtrl.ocx");
            MakeKey(Registry.ClassesRoot, @"CLSID\" + OcxDerivedId + @"\InprocServer32", "", ocx);
            // The immutable flag makes the delete fail, so the test can check that removal goes on
            // past that error.
            Command("chattr +i \"" + ocx + "\"");
            // InstallLocation 값이 없는 설치 정보 (Wow6432Node 아래, 그리고 32bit 경로 아래)
            string setup = Path.GetDirectoryName(MakeFile("setup/setup.exe"));
            string exeId = "{65BA5DBC-AFCD-4a3c-B267-4C4A3F44474D}";
            MakeKey(Registry.LocalMachine, Uninstall + exeId, "UninstallString", "\"" + setup + "/setup.exe\" UNINSTALL");
            string setup32 = Path.GetDirectoryName(MakeFile("setup32/setup.exe"));
            string exeId32 = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{0B510C9B-D470-46e3-AA01-954418ED056D}";
            // A second entry on the 32-bit Uninstall path, also without InstallLocation, so both
            // lookups are exercised in one run.
            MakeKey(Registry.LocalMachine, exeId32, "UninstallString", "\"" + setup32 + "/setup.exe\" UNINSTALL");
            string output;
            try
            {
                output = Run(null, "N", "N", "Y");
            }
            finally
            {
                // The flag is cleared even if Run fails, so the file can be deleted again later.
                Command("chattr -i \"" + ocx + "\"");
            }

            Assert.Contains("ACUBE FileCtrl 레지스트리를 찾은 OCX 파일이 존재하지 않습니다.", output);
            Assert.False(KeyExists(Registry.ClassesRoot, @"CLSID\" + OcxId));
            Assert.Contains("[INFO] delFile 호출 중에 에러가 발생했습니다.", output);
            // The file survives, yet its CLSID key is still removed just below.
            Assert.True(File.Exists(ocx));
            Assert.False(KeyExists(Registry.ClassesRoot, @"CLSID\" + OcxDerivedId));
            Assert.False(Directory.Exists(setup));
            Assert.False(Directory.Exists(setup32));
            Assert.False(KeyExists(Registry.LocalMachine, Uninstall + exeId));
            Assert.False(KeyExists(Registry.LocalMachine, exeId32));
            Assert.Contains("[INFO] ACUBE FileCtrl EXE 버전 수동 삭제를 처리하였습니다.", output);
        }

        [Fact]
        public void EmptyAndUnknownArgumentsTurnModesOff()
        {
            // Shows that an empty string and an unrecognised value are both read as off, while "Y"
            // turns a mode on.
            string output = Run(null, "", "x", "Y");

            Assert.Contains("[INFO] 메시지 박스 출력 모드로 설정을 취소 하였습니다.", output);
            Assert.Contains("[INFO] Silent Mode 모드가 설정되었습니다.", output);
            Assert.Contains("[INFO] IE Process 확인 모드가 해제 설정되었습니다.", output);
        }

        [Fact]
        public void InternetExplorerGuardAndCompletionBox()
        {
            string ie = MakeFile("iexplore");
            // A copy of sleep named iexplore stands for a running Internet Explorer process; 300
            // seconds keeps it alive through both runs.
            File.Copy("/bin/sleep", ie, true);
            Process iexplore = Process.Start(ie, "300");
            MakeKey(Registry.LocalMachine, Quavilor);
            try
            {
                // "아니오": 아무것도 삭제하지 않고 종료
                Run(() => { Command("xdotool search --sync --onlyvisible --name \"ACUBE File Control\""); Command("xdotool key Tab Return"); }, "Y", "Y", "N");
                // After "No", the process is left running and the key is left in place.
                Assert.False(iexplore.HasExited);
                Assert.True(KeyExists(Registry.LocalMachine, Quavilor));

                // "예": IE 강제 종료 후 삭제, 완료 메시지 박스는 확인으로 닫는다
                string output = Run(() =>
                {
                    Command("xdotool search --sync --onlyvisible --name \"ACUBE File Control\"");
                    // Return presses the dialog's default button, the "Yes" path.
                    Command("xdotool key Return");
                    // The anchored pattern matches only a window titled exactly "OK", the
                    // completion box, which must also be closed before Main can finish.
                    Command("xdotool search --sync --onlyvisible --name \"^OK$\"");
                    Command("xdotool key Return");
                }, "Y", "Y", "N");

                Assert.Contains("[INFO] 메시지 박스 출력 모드로 설정되었습니다.", output);
                Assert.Contains("[INFO] Silent Mode 모드가 해제 설정되었습니다.", output);
                Assert.Contains("[INFO] IE Process 확인모드가 설정되었습니다.", output);
                // Allows up to five seconds for the kill to take effect.
                Assert.True(iexplore.WaitForExit(5000));
                Assert.False(KeyExists(Registry.LocalMachine, Quavilor));
            }
            finally
            {
                // Kills the sleep process if an assertion failed before the program ended it.
                if (!iexplore.HasExited) iexplore.Kill();
            }
        }
    }
}
