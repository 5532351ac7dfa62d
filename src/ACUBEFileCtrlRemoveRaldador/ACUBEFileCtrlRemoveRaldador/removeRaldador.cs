/*
 * Removes an ActiveX file control from a Windows PC, covering its registered OCX files, leftover
 * download files, install folders and registry keys. Main reads up to three positional Y/N
 * arguments. If iexplore is running, it may ask the user to close it and end it by force after a
 * timeout. It then calls removeProcessMainProcess, which drives the static helpers for registry
 * lookup, regsvr32, and file and folder deletion. The helpers check for each file, folder or key
 * first and report most failures on the console instead of throwing, so one missing or locked item
 * does not stop the later steps.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Security;
using System.Windows.Forms;


namespace ACUBEFileCtrlRemoveRaldador
{
    /// <summary>
    /// Main creates an instance only to reach the few instance methods (removeProcessMainProcess,
    /// ieExeFlag, processIEIngFlag). The file, folder and registry helpers are static and keep no
    /// state between calls.
    /// </summary>
    class removeRaldador
    {
        /// <summary>
        /// Arguments are positional and case-sensitive: only an exact "Y" counts, and anything
        /// else, including an empty or null element, selects the other setting. With no arguments
        /// the defaults stand. Example: args {"N","Y"} turns the final message box off and keeps
        /// regsvr32 dialogs visible. The iexplore check stays on because index 2 is never reached.
        /// </summary>
        static void Main(string[] args)
        {

            //OS 체크
            if (Is64BitMode())
            {
                Console.WriteLine("[INFO] 현재 작업하려는 PC의 OS는 64bit 입니다.");
            }
            else
            {
                Console.WriteLine("[INFO] 현재 작업하려는 PC의 OS는 32bit 입니다.");
            }


            // args 파라미터 확인
            // -----------------------------------------------------------
            removeRaldador remover = new removeRaldador();

            // Governs only the completion message box at the end of removeProcessMainProcess. It
            // is set from args[0].
            bool logFlag = true; // 메시지박스 출력여부 이니셜 모드
            // When true, regsvr32 runs with /s and shows no dialogs. It is set from args[1], where
            // "Y" means not silent.
            bool silentModeFlag = false; // 콘솔 show여부 이니셜 모드
            // When true, Main looks for a running iexplore before removing anything. args[2] ==
            // "Y" turns this check off.
            bool checkActive = true; // Active 확인여부 이니셜 모드
            // args 파라미터 순서 0 : 메시지박스 출력여부, 1: 콘솔 출력여부, 2: Active 확인여부

            // 파라메터 등록 건수
            if (args != null)
            {

                // Position counter that maps each argument to its flag. Elements past index 2 are
                // read but change nothing.
                int index = 0;
                foreach (string val in args)
                {
                    // Turns a null element into an empty string, so the "Y".Equals tests below
                    // treat it as a "not Y" answer.
                    String val_null = "";
                    if (val == null)
                    {
                        val_null = "";
                    }
                    else
                    {
                        val_null = val;
                    }


                    if (index == 0)
                    {

                        if ("Y".Equals(val_null))
                        {
                            logFlag = true;
                            Console.WriteLine("[INFO] 메시지 박스 출력 모드로 설정되었습니다.");
                        }
                        else
                        {
                            logFlag = false;
                            Console.WriteLine("[INFO] 메시지 박스 출력 모드로 설정을 취소 하였습니다.");
                        }
                    }

                    // Here "Y" means not silent, and at index 2 "Y" disables the check, the
                    // reverse of index 0 where "Y" enables its flag.
                    if (index == 1)
                    {
                        if ("Y".Equals(val_null))
                        {
                            silentModeFlag = false;
                            Console.WriteLine("[INFO] Silent Mode 모드가 해제 설정되었습니다.");
                        }
                        else
                        {
                            silentModeFlag = true;
                            Console.WriteLine("[INFO] Silent Mode 모드가 설정되었습니다.");
                        }
                    }


                    if (index == 2)
                    {
                        if ("Y".Equals(val_null))
                        {
                            checkActive = false;
                            Console.WriteLine("[INFO] IE Process 확인 모드가 해제 설정되었습니다.");
                        }
                        else
                        {
                            checkActive = true;
                            Console.WriteLine("[INFO] IE Process 확인모드가 설정되었습니다.");
                        }
                    }
                    index++;
                }
            }


            // Set to true once a running iexplore has been seen; only then is the user asked to
            // close it.
            bool retIeUse = false;

            if (checkActive)
            {
                // Exe 형태 미삭제 정보 확인
                retIeUse = remover.ieExeFlag();
                // When iexplore is running, removal proceeds only after the user answers Yes. On
                // No the method reaches the return below without touching anything.
                if (retIeUse == true)
                {

                    // The dialog is shown regardless of logFlag, because that flag governs only
                    // the closing message.
                    if (MessageBox.Show("[INFO] Internet Explorer를 종료 후에 \"예\" 실행해 주세요\r\n\"아니오\"를 선택하시면 삭제프로그램이 종료됩니다.\r\n\r\n" +
                                                        " ( \"예\" 선택 후 Internet Explorer가 종료하지 않으면 강제 종료 합니다.)", "ACUBE File Control 삭제 준비", MessageBoxButtons.YesNo)
                        == DialogResult.Yes)
                    {
                        // Starts as "still running", so leaving the loop by timeout keeps it true
                        // and leads to the forced kill.
                        bool retIeExeFlag = true;
                        // 대기중
                        int elapsedTime = 0;
                        bool runCheck = false;
                        Console.WriteLine("[INFO] {0} 프로그램의 종료를 확인중입니다.... ", delVerName(true, "ie"));
                        // Polls every 100 ms. elapsedTime rises before each check, so checks
                        // happen at 100, 200, ... ms. The loop gives up after the check at 5100
                        // ms, which is about 51 checks and 5 s of sleeping. processIEIngFlag
                        // prints a progress line at 3000 ms.
                        while (!runCheck)
                        {
                            elapsedTime += 100;

                            // iexplore Process가 실행중이면 true / 종료되었으면 false
                            bool checkIeProcessIng = remover.processIEIngFlag("iexplore", elapsedTime, "ie");

                            // No process named iexplore is left, so the user closed it in time and
                            // no kill is needed.
                            if (checkIeProcessIng == false)
                            {
                                // 정상 종료 시
                                Console.WriteLine("[INFO] {0} 프로그램의 종료를 확인 하였습니다... ", delVerName(true, "ie"));
                                retIeExeFlag = false;
                                break;
                            }
                            // 준비 최대 시간은 5초로 정의 함.
                            if (elapsedTime > 5000)
                            {
                                // 에러 혹은 비정상 종료일 경우
                                retIeExeFlag = true;
                                break;
                            }
                            // 0.1초 대기
                            System.Threading.Thread.Sleep(100);
                        }

                        // Timeout path: processInfoKill ends every process with either of its two
                        // names before any file is touched.
                        if (retIeExeFlag == true)
                        {
                            Console.WriteLine("[INFO] {0} 프로그램을 종료하지 않아서 강제 종료 합니다.", delVerName(true, "ie"));
                            processInfoKill();
                        }


                        //메인처리

                        remover.removeProcessMainProcess(logFlag, silentModeFlag);

                    }
                    // Reached after both Yes and No, so the removal call below runs only when no
                    // iexplore was found.
                    return;
                }

                // No iexplore was running, so removal starts at once without any prompt.
                remover.removeProcessMainProcess(logFlag, silentModeFlag);
            }
            else
            {
                // The iexplore check was disabled by args[2], so removal runs even if iexplore is
                // running.
                remover.removeProcessMainProcess(logFlag, silentModeFlag);
            }
        }


        // 메인처리
        private void removeProcessMainProcess(bool logFlag, bool silentModeFlag)
        {

            // Runs three phases in order. First, for each OCX CLSID, it unregisters and deletes
            // the registered file, then removes its class keys. Second, it deletes fixed leftover
            // files under Downloaded Program Files. Third, for each EXE CLSID, it deletes the
            // install folders and uninstall keys. These two strings are the HKLM-relative
            // Wow6432Node and native Uninstall roots used in the third phase.
            string Uninstall64System = "SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            string Uninstall32System = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";


            // EXE 형태 설치 CLSID 목록
            string[] clsidDelAry = {
										"{65BA5DBC-AFCD-4a3c-B267-4C4A3F44474D}", // Exe 설치구버전-온나라
										"{686F2396-6C2A-4b5b-9B8F-20ACFD06A191}", // Exe 설치구버전 파생-온나라CLSID
										"{0B510C9B-D470-46e3-AA01-954418ED056D}", // Exe 온나라 
										"{B84E12B0-B248-4371-A95A-EC943670DCFC}",   // Exe 일반파생
									}; // all


            //	----------------------------------------------------------------------
            // OCX 스크립트 삭제 시작
            string[] clsidDelClsidOcxAry =
            {
										"{B84E12B0-B248-4371-A95A-EC943670DCFC}", // OCX CLSID - 일반버전
										"{686F2396-6C2A-4b5b-9B8F-20ACFD06A191}"  // OCX CLSID 파생-온나라
									}; // all

            // Two CLSIDs in this array also appear in clsidDelAry. Each of them gets both the OCX
            // removal here and the uninstall-key cleanup in the third phase.
            if (clsidDelClsidOcxAry != null)
            {
                foreach (string val in clsidDelClsidOcxAry)
                {
                    // Reads the registered server path before any key is deleted. Once the CLSID
                    // keys below are removed, this lookup would find nothing.
                    string filePath = GetFilePathOfActiveX(val);

                    // 1.미설치된 버전 정보
                    Console.WriteLine("\r\n---------------------------------------------------------------");
                    Console.WriteLine("[INFO] {0} ACUBE FileCtrl 설치여부를 확인합니다. ", delVerName(true, val));


                    // Null means none of the server keys exists, and an empty string means a key
                    // exists without a path. Both cases fall through to deleting the CLSID keys
                    // only.
                    if (filePath != null && filePath.Length > 0)
                    {
                        // Unregisters and deletes only when the registered file is on disk,
                        // because regsvr32 has to load the file to unregister it.
                        if (delFileExist(filePath))
                        {
                            // In non-silent mode regsvr32 shows its own result dialog, and
                            // unRegisterDLL waits for it to exit; hence this prompt.
                            Console.WriteLine("[INFO] 'RegSvr32' 성공 후 확인 버튼을 선택해주세요.");



                            // 2.등록된 Register 삭제
                            unRegisterDLL(filePath, silentModeFlag);
                            Console.WriteLine("[INFO] {0} ACUBE FileCtrl 레지스트리를 삭제하였습니다.", delVerName(true, val));
                            // 3.파일 삭제
                            // 정식버전 삭제
                            delFile(filePath);
                            Console.WriteLine("[INFO] {0} ACUBE FileCtrl OCX 파일 정보를 삭제하였습니다.", delVerName(true, val));

                            // g. AcubeFileCtrl.inf 파일 삭제
                            int idx = filePath.LastIndexOf("\\");
                            // Builds the sibling .inf path from the OCX's folder. For C:\X\a.ocx,
                            // idx is 4, so the result is C:\X followed by a backslash and the
                            // fixed inf name. An idx of 0 or -1 (no folder part) skips this step.
                            if (idx > 0)
                            {
                                string filePathINfo = filePath.Substring(0, idx); // 경로
                                filePathINfo += "\\ACUBEFileCtrl.inf"; // 파일명
                                if (delFileExist(filePathINfo))
                                {
                                    // 파일 존재함
                                    delFile(filePathINfo);
                                    Console.WriteLine("[INFO] {0} ACUBE FileCtrl inf 파일 정보를 삭제하였습니다. ", delVerName(true, val));
                                }
                                else
                                {
                                    // 파일 존재하지 않음.
                                    Console.WriteLine("[INFO] {0} ACUBE FileCtrl inf 파일이 존재하지 않습니다. : {1} ", delVerName(true, val), filePathINfo);
                                }
                            }
                            else
                            {
                                Console.WriteLine("[INFO] {0} ACUBE FileCtrl inf 파일정보 검색에 실패하였습니다. : {1} ", delVerName(true, val), filePath);
                            }


                        }
                        else
                        {
                            Console.WriteLine("[INFO] {0} ACUBE FileCtrl 레지스트리를 찾은 OCX 파일이 존재하지 않습니다. : {1} ", delVerName(true, val), filePath);
                        }
                    }
                    else
                    {
                        // 설치되어있지 않음.
                        Console.WriteLine("[INFO] {0} ACUBE FileCtrl 설치되어있지 않습니다. ", delVerName(true, val));
                    }

                    // 4.CLSID 관련 레지스트리 삭제 // 일반버전
                    Console.WriteLine("[INFO] ACUBE FileCtrl 중요 레지스트리를 수동 삭제합니다.");
                    // These keys are removed whether or not the file was found. They cover the
                    // HKCR class keys in both registry views, the per-user Ext\Settings and
                    // Ext\Stats keys, and the HKLM class and Code Store entries. Absent keys are
                    // only logged.
                    delRegistInfo("ROOT", "Wow6432Node\\CLSID\\" + val);
                    delRegistInfo("ROOT", "CLSID\\" + val);
                    delRegistInfo("HKEY_CURRENT_USER", "Software\\Microsoft\\Windows\\CurrentVersion\\Ext\\Settings\\" + val);
                    delRegistInfo("HKEY_CURRENT_USER", "Software\\Microsoft\\Windows\\CurrentVersion\\Ext\\Stats\\" + val);
                    delRegistInfo("LOCAL_MACHINE", "SOFTWARE\\Classes\\Wow6432Node\\CLSID\\" + val);
                    delRegistInfo("LOCAL_MACHINE", "SOFTWARE\\Wow6432Node\\Classes\\CLSID\\" + val);
                    delRegistInfo("LOCAL_MACHINE", "SOFTWARE\\Wow6432Node\\Microsoft\\Code Store Database\\Distribution Units\\" + val);
                    delRegistInfo("LOCAL_MACHINE", "SOFTWARE\\Classes\\CLSID\\" + val);
                    delRegistInfo("LOCAL_MACHINE", "SOFTWARE\\Microsoft\\Code Store Database\\Distribution Units\\" + val);


                } // end foreach
            } // end if


            // 불필요하게 남아있는 정보 수동 삭제를 실시한다.
            Console.WriteLine("\r\n---------------------------------------------------------------");
            Console.WriteLine("[INFO] ACUBE FileCtrl 삭제 후 불필요한 파일을 정리합니다. ");

            // 1. "C:\Windows\Downloaded Program Files\AcubeFileCtrl.ocx" 파일 정리
            string filePath1n = @"C:\Windows\Downloaded Program Files\AcubeFileCtrl.ocx";
            // Each fixed leftover path is deleted only if the file is present; a missing file
            // produces no output.
            if (delFileExist(filePath1n))
            {
                delFile(filePath1n);
                Console.WriteLine("[INFO] ACUBE FileCtrl의 Downloaded Program Files 경로의 AcubeFileCtrl.ocx 파일 정보를 삭제하였습니다. ");
            }

            // 2. "C:\Windows\Downloaded Program Files\AcubeFileCtrl.inf" 파일 정리
            string filePath1i = @"C:\Windows\Downloaded Program Files\AcubeFileCtrl.inf";
            if (delFileExist(filePath1i))
            {
                delFile(filePath1i);
                Console.WriteLine("[INFO] ACUBE FileCtrl의 Downloaded Program Files 경로의 AcubeFileCtrl.inf 파일 정보를 삭제하였습니다. ");
            }

            // 3. "C:\Windows\Downloaded Program Files\AcubeFileCtrlOnEx\AcubeFileCtrl.ocx" 파일 정리
            string filePath2n = @"C:\Windows\Downloaded Program Files\AcubeFileCtrlOnEx\AcubeFileCtrl.ocx";
            if (delFileExist(filePath2n))
            {
                delFile(filePath2n);
                Console.WriteLine("[INFO] ACUBE FileCtrl의 Downloaded Program Files\\AcubeFileCtrlOnEx 경로의 AcubeFileCtrl.ocx 파일 정보를 삭제하였습니다. ");
            }


            // 4. "C:\Windows\Downloaded Program Files\AcubeFileCtrlOnEx\AcubeFileCtrl.inf" 파일 정리
            string filePath2i = @"C:\Windows\Downloaded Program Files\AcubeFileCtrlOnEx\AcubeFileCtrl.inf";
            if (delFileExist(filePath2i))
            {
                delFile(filePath2i);
                Console.WriteLine("[INFO] ACUBE FileCtrl의 Downloaded Program Files\\AcubeFileCtrlOnEx 경로의 AcubeFileCtrl.inf 파일 정보를 삭제하였습니다. ");
            }
            Console.WriteLine("[INFO] ACUBE FileCtrl 삭제 후 불필요한 파일을 정리하였습니다. ");


            // C. Exe 형태 설치 정보 존재유무 수동 삭제
            Console.WriteLine("\r\n---------------------------------------------------------------");
            Console.WriteLine("[INFO] ACUBE FileCtrl EXE 버전 수동 삭제를 실행합니다.");
            // Third phase: a CLSID with no uninstall entry in either view yields null and is
            // skipped entirely, including its uninstall-key deletion.
            foreach (string val in clsidDelAry)
            {

                // Index 0 is the folder cut from UninstallString and may be empty. Index 1 is
                // InstallLocation or a fixed path and may be null.
                string[] folderValue = unInstallRegManualDelInfoFind(val, false);
                if (folderValue != null)
                {
                    Console.WriteLine("-----------------  {0} ------------", val);
                    Console.WriteLine("[INFO] folderInfo[0] : {0}.", folderValue[0]);
                    Console.WriteLine("[INFO] folderInfo[1] : {0}.", folderValue[1]);
                    Console.WriteLine("---------------------------------------------");

                    // 1.폴더 삭제
                    if (folderValue[0] != null && folderValue[0].Length > 0 && delDirExist(folderValue[0]))
                    {
                        // Deletes the folder with everything under it. delDirExist has already
                        // logged the case where the folder is missing.
                        delDir(folderValue[0]);
                    }

                    // 2.폴더 삭제
                    // 혹시 모르니 추가
                    if (folderValue[1] != null && folderValue[1].Length > 0 && delDirExist(folderValue[1]))
                    {
                        // If this path is the same folder as index 0, the first delete already
                        // removed it, so delDirExist returns false and this step is skipped.
                        delDir(folderValue[1]);
                    }

                    // 3.레지스트리 삭제
                    delRegistInfo("LOCAL_MACHINE", Uninstall64System + "\\" + val);
                    // Deletes the entry from both Uninstall roots, because the lookup may have
                    // found it in either view.
                    delRegistInfo("LOCAL_MACHINE", Uninstall32System + "\\" + val);

                }
            }


            // 5.불필요한 레지스트리 삭제
            delRegistInfo("LOCAL_MACHINE", "SOFTWARE\\Wow6432Node\\Quavilor SDS\\ACUBE FileCtrl2");
            // Product settings keys in both registry views, deleted once after the loop regardless
            // of what was found.
            delRegistInfo("LOCAL_MACHINE", "SOFTWARE\\Quavilor SDS\\ACUBE FileCtrl2");




            Console.WriteLine("[INFO] ACUBE FileCtrl EXE 버전 수동 삭제를 처리하였습니다.");

            // The final message box is shown only when args[0] was "Y" or absent.
            if (logFlag)
            {
                System.Windows.Forms.MessageBox.Show("[INFO] 온나라버전 AcubeFileCtrl 삭제처리를 완료 하였습니다.");
            }
        }

        /// <summary>
        /// 불필요한 정보 삭제
        /// </summary>
        /// <param name="path">경로</param>
        /// <param name="file">파일</param>
        private static void DirFileSearchDel(string path, string file)
        {

            // Deletes the matching files in this folder first, then recurses into each subfolder.
            // An exception in one folder, such as a missing path or denied access, is printed and
            // ends that folder's branch, including its subfolders. The caller's loop then
            // continues with the sibling folders.
            try
            {
                string[] dirs = Directory.GetDirectories(path);
                // file is a search pattern, so a wildcard such as *.inf can match many names in
                // this folder alone. Depth comes only from the recursion below.
                string[] files = Directory.GetFiles(path, file);

                foreach (string fileName in files)
                {
                    System.Console.WriteLine("[INFO] 사용하지 않는 ACUBE File Control 관련 검색했습니다. {0}", fileName);
                    if (delFileExist(fileName))
                    {
                        delFile(fileName);
                        System.Console.WriteLine("[INFO] 사용하지 않는 ACUBE File Control 관련 파일을 삭제합니다.");
                    }
                }

                //서브디렉토리가 있으면 동일하게 벗겨준다 재귀
                if (dirs.Length > 0)
                {
                    foreach (string dirName in dirs)
                    {
                        DirFileSearchDel(dirName, file);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);
            }
        }


        /// <summary>
        ///  사용자 UAC 설정 정보 출력
        /// </summary>
        private void viewUACInof()
        {
            string uacRegLoc = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";
            // Reads EnableLUA with -1 as the fallback for a missing value. Only 0 and 1 print a
            // line, so -1 or any other number prints nothing.
            int uacRegValue = (int)Registry.GetValue(uacRegLoc, "EnableLUA", -1);

            if (uacRegValue == 0)
            {
                System.Console.WriteLine("[INFO] 사용자 UAC 설정이 꺼져 있습니다.");
            }
            else if (uacRegValue == 1)
            {
                System.Console.WriteLine("[INFO] 사용자 UAC 설정이 켜져 있습니다.");
            }
        }


        /// <summary>
        /// 프로세스가 정상적으로 동작중인지 체크/ 정상 종료되면 false, 비 정상 종료되면 true
        /// </summary>
        /// <param name="valProcessIng">프로세스 명</param>
        /// <param name="elapsedTime">경과시간</param>
        /// <param name="unInstallShell_ID">언인스톨 아이디</param>
        /// <returns>정상 종료 : false / 비 정상 종료 : true</returns>
        private bool processIngFlag(string valProcessIng, int elapsedTime, string unInstallShell_ID)
        {

            // Returns true while any process with this name exists, whether or not it is the one
            // the caller started. The progress line prints only when elapsedTime is an exact
            // multiple of 3000. With 100 ms steps it prints at 3000, 6000 and so on.
            bool reVal = false;
            System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName(valProcessIng);
            if (ps.Length > 0)
            {
                // 3초마다 한번씩 출력
                if ((elapsedTime % 3000) == 0)
                {
                    Console.WriteLine("[INFO] {0} ACUBE FileCtrl 정보를 삭제 처리 중입니다...", delVerName(false, unInstallShell_ID));
                }

                reVal = true;
            }

            return reVal;
        }


        /// <summary>
        /// 인터넷 익스플로러 Exe 실행 확인
        /// </summary>
        /// <returns>정상종료-false / 비정상종료-true</returns>
        private bool ieExeFlag()
        {

            // Walks every process and stops at the first whose name is exactly iexplore.
            // ProcessName carries no .exe suffix, so the comparison is on the bare name.
            bool returnIeFlag = false;
            System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcesses();

            foreach (System.Diagnostics.Process p in ps)
            {
                if (p.ProcessName.Equals("iexplore"))
                {
                    returnIeFlag = true;
                    break;
                }
            }

            return returnIeFlag;

        }

        /// <summary>
        /// 모든 정보를 킬한다.
        /// </summary>
        private static void processInfoKill()
        {
            // Makes one pass over the whole process list and kills each process matching either
            // name. Kill requests termination without waiting, so a process may still be exiting
            // when removal starts.
            System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcesses();

            foreach (System.Diagnostics.Process p in ps)
            {
                try
                {
                    // Exe 설치방식의 프로세스 삭제
                    if (p.ProcessName.Equals("iexplore"))
                    {
                        p.Kill();
                    }
                    if (p.ProcessName.Equals("ACUBEFileCtrl"))
                    {
                        p.Kill();
                    }
                }
                catch (Exception ex)
                {
                    // 그 사이에 종료되었거나 권한이 없는 프로세스는 건너뛴다.
                    Console.WriteLine("[INFO] processInfoKill 호출 중에 에러가 발생했습니다. {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// 언레지스터 된 정보를 삭제한다
        /// </summary>
        /// <param name="dllPath">경로</param>
        /// <param name="silentModeFlag">화면출력여부</param>
        //Regsvr32.exe로 시스템에 등록된 DLL을 등록 해제(UnRagister)하는 예제입니다.
        public static void unRegisterDLL(string dllPath, bool silentModeFlag)
        {
            // /u asks regsvr32 to unregister and /s suppresses its dialogs. The path is quoted so
            // spaces survive. Example: silent mode with C:\A B\x.ocx gives the arguments /u /s
            // "C:\A B\x.ocx".
            try
            {

                string regSvrDllCmd = "";
                if (silentModeFlag)
                {
                    regSvrDllCmd = "/u /s" + " \"" + dllPath + "\"";
                }
                else
                {
                    regSvrDllCmd = "/u " + " \"" + dllPath + "\"";
                }


                // 64 bit 여부에 따른 regsvr32.exe 경로 위치 변경
                string regsvr32Path = "C:\\Windows\\SysWOW64\\regsvr32.exe";
                if (Is64BitMode())
                {
                    regsvr32Path = "C:\\Windows\\SysWOW64\\regsvr32.exe";
                }
                else
                {
                    regsvr32Path = "c:\\Windows\\System32\\regsvr32.exe";
                }
                System.Console.WriteLine("[INFO] regSvr32 경로 : " + regsvr32Path);


                // WaitForExit has no timeout, so in non-silent mode the program stays here until
                // regsvr32 exits after its dialog is dismissed. A start failure is caught below
                // and only logged, and the caller still goes on to delete the file.
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = "regsvr32.exe";
                p.StartInfo.Arguments = regSvrDllCmd;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                p.WaitForExit();
                p.Close();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("[INFO] unRegisterDLL 호출 중에 에러가 발생했습니다. {0}", ex);
            }
        }

        /// <summary>
        /// CLSID에 해당하는 버전 이름을 돌려준다.
        /// </summary>
        /// <param name="div">OCX 여부</param>
        /// <param name="cid">CLSID 이름</param>
        /// <returns></returns>
        public static object delVerName(bool div, String cid)
        {

            // Maps an ID to a display label for log lines. div chooses between the OCX and EXE
            // tables, and the same CLSID can get different labels in each. "ie" is recognised only
            // in the OCX table. Comparison is exact and case-sensitive, and unmatched values get
            // the table's unknown label. cid must not be null, because cid.Equals would throw.
            String retValue = "";
            if (div)
            {
                if (cid.Equals("{B84E12B0-B248-4371-A95A-EC943670DCFC}"))
                {
                    retValue = "[OCX] 일반/온나라 버전";
                }
                else if (cid.Equals("{B7AE5787-49E0-4655-AD0E-10514FAE83BB}"))
                {
                    retValue = "[OCX] 일반파생 버전";
                }
                else if (cid.Equals("{686F2396-6C2A-4b5b-9B8F-20ACFD06A191}"))
                {
                    retValue = "[OCX] 온나라파생 버전";
                }
                else if (cid.Equals("ie"))
                {
                    retValue = "Internet Explorer";
                }
                else
                {
                    retValue = "[OCX] Unkonw 버전";
                }

            }
            else
            {

                if (cid.Equals("{A6F8BE53-28E2-4ABF-951B-F20936FF55DC}"))
                {
                    retValue = "[EXE] 일반버전";
                }
                else if (cid.Equals("{3B891FD1-4474-4533-B921-CDFCF76836CD}"))
                {
                    retValue = "[EXE] 일반 구버전";
                }
                else if (cid.Equals("{65BA5DBC-AFCD-4a3c-B267-4C4A3F44474D}"))
                {
                    retValue = "[EXE] 온나라 버전";
                }
                else if (cid.Equals("{7F032975-D8AB-492e-92FF-B4B8DD98D380}"))
                {
                    retValue = "[EXE] 일반파생 버전";
                }
                else if (cid.Equals("{0B510C9B-D470-46e3-AA01-954418ED056D}"))
                {
                    retValue = "[EXE] 온나라 파생 버전";
                }
                else if (cid.Equals("{B84E12B0-B248-4371-A95A-EC943670DCFC}"))
                {
                    retValue = "[EXE] 일반 CLSID 버전";
                }
                else if (cid.Equals("{686F2396-6C2A-4b5b-9B8F-20ACFD06A191}"))
                {
                    retValue = "[EXE] 온나라 파생 CLSID 버전";
                }
                else
                {
                    retValue = "[EXE] Unkonw 버전";
                }

            }

            return retValue;
        }

        /// <summary>
        /// unInstallReg Find(CLSID)
        /// </summary>
        /// <param name="cid">CID</param>
        /// <param name="logViewFlag">로그출력여부</param>
        /// <returns>결과</returns>
        public static object unInstallRegFind(string cid, bool logViewFlag)
        {

            // Returns the UninstallString from the Wow6432Node Uninstall key, or else from the
            // native one. Registry.GetValue returns null when the key is missing but returns the
            // -1 default when the key exists without that value. So the fallback runs only when
            // the first key is absent, and callers get a string, -1 or null.
            if (logViewFlag)
            {
                Console.WriteLine("[INFO] unInstallRegFind start. ");
            }

            // 64bit 찾기
            string shellFind = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + cid;
            if (logViewFlag)
            {
                Console.WriteLine("[INFO] unInstallRegFind Check(64). {0}", shellFind);
            }
            Object firstGetValView = Registry.GetValue(shellFind, "UninstallString", -1);
            if (firstGetValView == null)
            {
                if (logViewFlag)
                {
                    Console.WriteLine("[INFO] unInstallRegFind 32bit Call");
                }
                // 32bit 찾기
                string shellFind2 = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + cid;
                firstGetValView = Registry.GetValue(shellFind2, "UninstallString", -1);
            }
            return firstGetValView;
        }


        /// <summary>
        /// unInstallReg Find(CLSID) <-> 수동삭제할 폴더를 리턴함.
        /// </summary>
        /// <param name="cid">CID</param>
        /// <param name="logViewFlag">로그출력여부</param>
        /// <returns>결과</returns>
        public static String[] unInstallRegManualDelInfoFind(string cid, bool logViewFlag)
        {
            // Returns {folder derived from UninstallString, install folder}, or null. The null
            // default means that a missing key and a missing UninstallString both fall back to the
            // native Uninstall key. Null also comes back when neither key has the value, or when
            // anything throws, such as a non-string value failing the cast.
            String[] retAry = new String[2];
            try
            {

                if (logViewFlag)
                {
                    Console.WriteLine("[INFO] unInstallRegManualDelInfoFind start. ");
                }

                // 64bit 찾기
                string shellFind = @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + cid;
                if (logViewFlag)
                {
                    Console.WriteLine("[INFO] unInstallRegFind Check(64). {0}", shellFind);
                }
                Object firstGetValView = Registry.GetValue(shellFind, "UninstallString", null);
                if (firstGetValView == null)
                {
                    if (logViewFlag)
                    {
                        Console.WriteLine("[INFO] unInstallRegFind 32bit Call");
                    }
                    // 32bit 찾기
                    string shellFind2 = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + cid;
                    firstGetValView = Registry.GetValue(shellFind2, "UninstallString", null);

                    if ( firstGetValView != null){
						// 최근버전
						string strFirstGetValView = (string)firstGetValView;
						string folderInfo = "";
						
						// Only this one CLSID uses a fixed Program Files folder, chosen by process
						// bitness. Every other CLSID takes InstallLocation, which is null when
						// that value is absent.
						if ( !cid.Equals("{3B891FD1-4474-4533-B921-CDFCF76836CD}") )
						{
							folderInfo = (string)Registry.GetValue(shellFind2, "InstallLocation", null);
						}
						else if ( Is64BitMode() )
						{
							folderInfo = "C:\\Program Files (x86)\\Quavilor SDS\\ACUBE File Control";
						}
						else
						{
							folderInfo = "C:\\Program Files\\Quavilor SDS\\ACUBE File Control";
						}

						// Folder parsing works on the raw command line;
						// unInstallRegManualDelFloderInfo handles the two formats.
						retAry[0] = unInstallRegManualDelFloderInfo(cid, strFirstGetValView);
						retAry[1] = folderInfo;
						
					}else {
						retAry = null;
					}
                }
               else{
                   // 최근버전
                   string strFirstGetValView = (string)firstGetValView;
                   string folderInfo = "";
                   if (!cid.Equals("{3B891FD1-4474-4533-B921-CDFCF76836CD}"))
                   {
                       folderInfo = (string)Registry.GetValue(shellFind, "InstallLocation", null);
                   }
                   else if (Is64BitMode())
                   {
                       folderInfo = "C:\\Program Files (x86)\\Quavilor SDS\\ACUBE File Control";
                   }
                   else
                   {
                       folderInfo = "C:\\Program Files\\Quavilor SDS\\ACUBE File Control";
                   }

                   // Same result shape as the fallback branch, but read from the Wow6432Node key
                   // that was found first.
                   retAry[0] = unInstallRegManualDelFloderInfo(cid, strFirstGetValView);
                   retAry[1] = folderInfo;
               }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("[INFO] unInstallRegInfoFind 호출 중에 에러가 발생했습니다. \"{0}\":\n" + ex.Message);
                // Any failure collapses to null, which the caller treats the same as not
                // installed.
                retAry = null;
            }

            return retAry;
        }

        /// <summary>
        /// unInstallReg Find(CLSID) <-> 수동삭제할 폴더를 리턴함.
        /// </summary>
        /// <param name="unInstallShell_ID">CID</param>
        /// <param name="uninstallFileInfo">uninstallFileInfo</param>
        /// <returns>결과</returns>
        public static string unInstallRegManualDelFloderInfo(string unInstallShell_ID, string uninstallFileInfo)
        {
            // Extracts a folder from an uninstall command line. In the general case it takes the
            // text from index 1 (past the opening quote) through the e of the first e", then
            // strips setup.exe. For "C:\P\setup.exe" /x, idx is 14, Substring(1, 14) gives
            // C:\P\setup.exe and the result is C:\P\. If e" is absent, idx is -1, Substring throws
            // and "" is returned.
            String foldderInfo = "";
            string valFolder = "";
            try
            {
                if (unInstallShell_ID.Equals("{3B891FD1-4474-4533-B921-CDFCF76836CD}"))
                {
                    // For the special CLSID, it keeps the text from four characters after the
                    // first "up" and strips the literal Setup.exe" UNINSTALL. If "up" is absent,
                    // idx is -1 and the cut starts at index 3 instead of failing. Both Replace
                    // calls are case-sensitive.
                    int idx = uninstallFileInfo.IndexOf("up");
                    valFolder = uninstallFileInfo.Substring(idx + 4); // 파라미터
                    valFolder = valFolder.Replace("Setup.exe\" UNINSTALL", "");
                    foldderInfo = valFolder;
                }
                else
                {
                    int idx = uninstallFileInfo.IndexOf("e\"");
                    valFolder = uninstallFileInfo.Substring(1, idx); // 파일명
                    valFolder = valFolder.Replace("setup.exe", "");
                    foldderInfo = valFolder;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("[INFO] unInstallRegManualDelFloderInfo 호출 중에 에러가 발생했습니다. \"{0}\":\n" + ex.Message);
                // An empty result makes the caller's Length check skip the folder delete.
                foldderInfo = "";
            }

            return foldderInfo;
        }

        /// <summary>
        /// 응용프로그램 실행 unInstallFun
        /// </summary>
        /// <param name="uninstallFile">설치파일</param>
        /// <param name="uninstallFileParam">설치파일 파라미터</param>
        /// <param name="unInstallShell_ID">Shell ID</param>
        /// <param name="silentModeFlag">화면출력여부</param>
        /// <returns></returns>
        public bool unInstallFun(string uninstallFile, string uninstallFileParam, string unInstallShell_ID, bool silentModeFlag)
        {
            // Starts the given uninstaller hidden with its output redirected, and returns true
            // once it has exited. It returns false only if starting or waiting throws. For every
            // ID except the special one, it first polls for any process named setup every 100 ms.
            // It leaves early when none is found, or after the check at 50100 ms. WaitForExit then
            // waits without limit for the started process itself.
            bool ret = false;
            try
            {

                // 대기중 여부 확인
                bool readyFlag = false;
                // 대기
                int elapsedTime = 0;

                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = uninstallFile;
                p.StartInfo.Arguments = uninstallFileParam;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.EnableRaisingEvents = true;
                // p_Exited has an empty body, so raising Exited has no effect on the result.
                p.Exited += new EventHandler(p_Exited);
                p.Start();

                if (!unInstallShell_ID.Equals("{3B891FD1-4474-4533-B921-CDFCF76836CD}"))
                { // 구버전이 아닌 경우만
                    while (!readyFlag)
                    {

                        elapsedTime += 100;
                        bool vProcessRetBool = processIngFlag("setup", elapsedTime, unInstallShell_ID);

                        if (vProcessRetBool == false)
                        {
                            // 정상 종료 시
                            Console.WriteLine("[INFO] {0} ACUBE FileCtrl 삭제중입니다.. ", delVerName(false, unInstallShell_ID));
                            break;
                        }

                        // 준비 최대 시간은 50초로 정의 함.
                        if (elapsedTime > 50000)
                        {
                            break;
                        }
                        // 0.1초 대기
                        System.Threading.Thread.Sleep(100);
                    }
                }

                p.WaitForExit();
                p.Close();


                // For the special ID no polling runs, so this line is the only progress message it
                // gets.
                if (unInstallShell_ID.Equals("{3B891FD1-4474-4533-B921-CDFCF76836CD}"))
                {
                    Console.WriteLine("[INFO] {0} ACUBE FileCtrl 삭제중입니다... ", delVerName(false, unInstallShell_ID));
                }
                ret = true;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("[INFO] unInstallFun 호출 중에 에러가 발생했습니다. \"{0}\":\n" + ex.Message);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// unInstallFun 사용(프로세스 종료 이벤트)
        /// </summary>
        /// <param name="sender">프로세스</param>
        /// <param name="e">이벤트 정보</param>
        public void p_Exited(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 프로세스 출력 내용을 콘솔에 출력
        /// </summary>
        /// <param name="sendingProcess">샌딩프로세스</param>
        /// <param name="outLine">문장</param>
        private static void OutputHandler(object sendingProcess, System.Diagnostics.DataReceivedEventArgs outLine)
        {
            // Data is null once the stream ends, which prints an empty line.
            System.Console.WriteLine(outLine.Data);

        }
        /// <summary>
        /// 파일정보삭제
        /// </summary>
        /// <param name="filePath">삭제할 경로</param>
        public static void delFile(string filePath)
        {
            // The FileInfo is built outside the try, so an empty or malformed path throws to the
            // caller. Deleting a file that does not exist does not throw. Only I/O and access
            // errors are caught and logged.
            FileInfo file = new FileInfo(filePath);
            try
            {
                file.Delete();
            }
            catch (IOException ioe)
            {
                System.Console.WriteLine("[INFO] delFile 호출 중에 에러가 발생했습니다. \"{0}\":\n" + ioe.Message);
            }
            catch (UnauthorizedAccessException uae)
            {
                System.Console.WriteLine("[INFO] delFile 호출 중에 에러가 발생했습니다. \"{0}\":\n" + uae.Message);
            }
        }

        /// <summary>
        /// 파일체크체크
        /// </summary>
        /// <param name="filePath">삭제할 경로</param>
        /// <returns>flag</returns>
        public static bool delFileExist(string filePath)
        {
            bool flag = false;
            // Exists returns false both for a missing file and for a path that cannot be checked,
            // so false does not prove absence. An empty path throws from the constructor, which is
            // why removeProcessMainProcess checks Length first.
            FileInfo file = new FileInfo(filePath);
            try
            {
                if (file.Exists)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }

            }
            catch (IOException ioe)
            {
                System.Console.WriteLine("[INFO] delFileExit 호출 중에 에러가 발생했습니다. \"{0}\":\n" + ioe.Message);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// 폴더삭제
        /// </summary>
        /// <param name="dirPath">삭제할 경로</param>
        public static void delDir(string dirPath)
        {
            DirectoryInfo dir = new DirectoryInfo(dirPath);
            try
            {
                // true deletes all contents recursively. A locked file inside can stop the delete
                // partway, leaving part of the tree, and the exception is only printed.
                dir.Delete(true);
                System.Console.WriteLine("[INFO] ACUBE File EXE 버전 컨트롤 설치 폴더를 삭제하였습니다. {0} ", dirPath);
            }
            catch (IOException ioe)
            {
                Console.WriteLine(ioe.Message);
            }
            catch (UnauthorizedAccessException uae)
            {
                Console.WriteLine(uae.Message);
            }
        }

        /// <summary>
        /// 폴더 체크
        /// </summary>
        /// <param name="dirPath">삭제할 경로</param>
        /// <returns>flag</returns>
        public static bool delDirExist(string dirPath)
        {
            bool flag = false;
            DirectoryInfo dir = new DirectoryInfo(dirPath);
            try
            {
                // Also prints when the folder is missing, so callers need not log that case
                // themselves.
                if (dir.Exists)
                {
                    flag = true;
                }
                else
                {
                    System.Console.WriteLine("[INFO] ACUBE File EXE 버전 컨트롤 설치 폴더가 존재하지 않습니다. {0} ", dirPath);
                    flag = false;
                }

            }
            catch (IOException ioe)
            {
                System.Console.WriteLine("[INFO] delDirExist 호출 중에 에러가 발생했습니다. \"{0}\":\n" + ioe.Message);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// 파일경로 가져오기
        /// </summary>
        /// <param name="comID">ocx CLSID</param>
        /// <returns>value</returns>
        private static string GetFilePathOfActiveX(string comID)
        {
            // Lookup order is LocalServer32, then InprocServer32, then the WOW6432Node
            // InprocServer32 key. The first key that opens wins, and its default value is
            // returned; that value can be null when the key has no default. A null result from the
            // check below means none of the three keys exists.
            RegistryKey comKey = Registry.ClassesRoot.OpenSubKey("CLSID\\" + comID + "\\LocalServer32");
            if (comKey == null)
                comKey = Registry.ClassesRoot.OpenSubKey("CLSID\\" + comID + "\\InprocServer32");
            if (comKey == null)
                comKey = Registry.ClassesRoot.OpenSubKey("WOW6432Node\\CLSID\\" + comID + "\\InprocServer32");

            if (comKey == null)
                return null;

            return (string)comKey.GetValue("");
        }

        /// <summary>
        /// 레지스트리 정보 삭제
        /// </summary>
        /// <param name="div">REG 구분자</param>
        /// <param name="regKey">레지스트리키명</param>
        /// <returns>flag</returns>
        private static bool delRegistInfo(string div, string regKey)
        {
            // div picks the hive: "ROOT" is HKEY_CLASSES_ROOT, "LOCAL_MACHINE" is HKLM and
            // "HKEY_CURRENT_USER" is HKCU. Any other text does nothing and returns true. The key
            // is opened writable first as an existence test, then removed with all its subkeys. A
            // missing key counts as success, and any exception, including lack of write access,
            // returns false.
            bool returnFlag = true;
            try
            {

                if ("ROOT".Equals(div))
                {
                    RegistryKey rootKey = Registry.ClassesRoot;
                    RegistryKey rootSubKey = rootKey.OpenSubKey(regKey, true);
                    if (rootSubKey == null)
                    {
                        System.Console.WriteLine("[INFO] ACUBE FileCtrl 중요 레지스트리 {0} 값의 레지스트리 정보가 존재하지 않습니다. ", regKey);
                        returnFlag = true;
                    }
                    else
                    {
                        System.Console.WriteLine("[INFO] ACUBE FileCtrl 중요 레지스트리 regKey > {0}, Name > {1} 값의 레지스트리 정보를 삭제하였습니다. ", regKey, rootSubKey.Name);
                        rootKey.DeleteSubKeyTree(regKey);
                    }
                }
                else if ("LOCAL_MACHINE".Equals(div))
                {
                    RegistryKey localMachKey = Registry.LocalMachine;
                    RegistryKey localMachineSubKey = localMachKey.OpenSubKey(regKey, true);
                    if (localMachineSubKey == null)
                    {
                        System.Console.WriteLine("[INFO] Delete Registry Info : regKey > {0} 값의 레지스트리 정보가 존재하지 않습니다. ", regKey);
                        returnFlag = true;
                    }
                    else
                    {
                        System.Console.WriteLine("[INFO] Delete Registry Info : regKey > {0}, Name > {1} 값의 레지스트리 정보를 삭제하였습니다. ", regKey, localMachineSubKey.Name);
                        localMachKey.DeleteSubKeyTree(regKey);
                    }
                }
                else if ("HKEY_CURRENT_USER".Equals(div))
                {
                    RegistryKey currentUserKey = Registry.CurrentUser;
                    RegistryKey currentUserSubKey = currentUserKey.OpenSubKey(regKey, true);
                    if (currentUserSubKey == null)
                    {
                        System.Console.WriteLine("[INFO] Delete Registry Info : regKey > {0} 값의 레지스트리 정보가 존재하지 않습니다. ", regKey);
                        returnFlag = true;
                    }
                    else
                    {
                        System.Console.WriteLine("[INFO] Delete Registry Info : regKey > {0}, Name > {1} 값의 레지스트리 정보를 삭제하였습니다. ", regKey, currentUserSubKey.Name);
                        currentUserKey.DeleteSubKeyTree(regKey);
                    }
                }
            }
            catch (Exception)
            {
                returnFlag = false;
            }
            return returnFlag;

        }

        /// <summary>
        /// 프로세스가 정상적으로 동작중인지 체크/ 정상 종료되면 false, 비 정상 종료되면 true
        /// </summary>
        /// <param name="valProcessIng">프로세스 명</param>
        /// <param name="elapsedTime">경과시간</param>
        /// <param name="unInstallShell_ID">언인스톨 아이디</param>
        /// <returns>정상 종료 : false / 비 정상 종료 : true</returns>
        private bool processIEIngFlag(string valProcessIng, int elapsedTime, string unInstallShell_ID)
        {

            // Same test as processIngFlag, used by Main's wait loop. With 100 ms steps, the
            // progress line prints once at 3000 ms, before the 5100 ms cutoff.
            bool reVal = false;

            System.Diagnostics.Process[] ieps = System.Diagnostics.Process.GetProcessesByName(valProcessIng);
            if (ieps.Length > 0)
            {
                // 3초마다 한번씩 출력
                if ((elapsedTime % 3000) == 0)
                {
                    Console.WriteLine("[INFO] {0} 프로그램의 종료를 확인중입니다.... ", delVerName(true, "ie"));
                }

                reVal = true;
            }

            return reVal;
        }

        //=========================================================================


        /// <summary>
        /// 레지스트리 하위키 검색
        /// </summary>
        /// <param name="root">검색 시작 키</param>
        /// <param name="searchKey">CLSID</param>
        private static void SearchSubKeys(RegistryKey root, string searchKey)
        {
            // Depth-first walk below root that opens each subkey writable and prints when its name
            // equals searchKey exactly; it only reports and deletes nothing. Per-subkey
            // exceptions, including SecurityException on protected keys, are swallowed, so the
            // walk continues with the next sibling. The using block closes each key after its
            // subtree is done.
            if (root == null)
            {
                return;
            }
            foreach (string subKey in root.GetSubKeyNames())
            {
                try
                {


                    using (RegistryKey rk = root.OpenSubKey(subKey, true))
                    {
                        if (rk == null)
                        {
                            break;
                        }

                        if (subKey == searchKey)
                        {
                            try
                            {
                                System.Console.WriteLine("[INFO] Delete Registry Info : key > {0}, Name > {1}, Root Name > {2} ", subKey, rk.Name, root.Name);
                            }
                            catch (Exception e)
                            {
                                System.Console.WriteLine("[INFO] Delete Registry Error > {0} ", e);
                            }
                        }
                        SearchSubKeys(rk, searchKey);
                    }
                }
                catch (System.Security.SecurityException)
                {
                }
                catch (Exception)
                {
                }
            }
        }

        //=========================================================================

        private static List<string> ListPrograms()
        {
            // Queries WMI Win32_Product and collects each Name. A row whose Name is null throws on
            // ToString and is skipped. If the query itself fails, the list gathered so far is
            // returned, so an empty list does not prove that nothing is installed.
            System.Console.WriteLine("[INFO] --------------------------- ProgramNm List Up Start");
            List<string> Prgnm = new List<string>();
            try
            {
                ManagementObjectSearcher s = new ManagementObjectSearcher("SELECT * FROM Win32_Product");
                foreach (ManagementObject m in s.Get())
                {
                    try
                    {
                        System.Console.WriteLine("[INFO] ProgramNm > {0} .", m["Name"].ToString());
                        Prgnm.Add(m["Name"].ToString());
                    }
                    catch (Exception)
                    {
                        //Do nothing
                    }
                }
                return Prgnm;
            }
            catch (Exception)
            {
                return Prgnm;
            }
        }


        public static bool Is64BitMode()
        {
            // IntPtr is 8 bytes only in a 64-bit process, so this reports the process bitness.
            // Callers use it for the console notice, the logged regsvr32 path and the fixed
            // Program Files folder.
            return System.Runtime.InteropServices.Marshal.SizeOf(typeof(IntPtr)) == 8;
        }

        private static bool UninstallProgram(string ProgramName)
        {
            System.Console.WriteLine("[INFO] UninstallProgram : ProgramNm > {0} .", ProgramName);
            try
            {
                // Doubles backslashes and escapes single quotes so the name can sit inside the WQL
                // string literal. A null name becomes an empty one. Example: O'Neil becomes
                // O\'Neil.
                string escapedName = (ProgramName ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
                ManagementObjectSearcher s = new ManagementObjectSearcher(
                "SELECT * FROM Win32_Product WHERE Name = '" + escapedName + "'");
                foreach (ManagementObject m in s.Get())
                {
                    System.Console.WriteLine("[INFO] UninstallProgram : sel ProgramNm > {0} .", m["Name"].ToString());
                    try
                    {
                        // Rechecks the exact, case-sensitive name before invoking Uninstall on
                        // that row. A row that throws is skipped and the next one is tried. False
                        // comes back when no row matched.
                        if (m["Name"].ToString() == ProgramName)
                        {
                            System.Console.WriteLine("[INFO] ProgramNm  {0} uninstall .", ProgramName);
                            var r = m.InvokeMethod("Uninstall", null);
                            return (bool)r;
                        }
                    }
                    catch (Exception)
                    {
                        //Do nothing
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsApplictionInstalled(string p_name)
        {
            System.Console.WriteLine("[INFO] IsApplictionInstalled ----------------------------------------");
            string displayName;

            // Looks only under the Wow6432Node Uninstall key, which must exist or the loop throws.
            // DisplayName is compared ignoring case. A subkey without a string DisplayName yields
            // null, which never matches.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(
                "SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
            foreach (String keyName in key.GetSubKeyNames())
            {
                RegistryKey subkey = key.OpenSubKey(keyName);
                displayName = subkey.GetValue("DisplayName") as string;
                System.Console.WriteLine("[INFO] IsApplictionInstalled03  {0} .", displayName);
                if (p_name.Equals(displayName, StringComparison.OrdinalIgnoreCase) == true)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
