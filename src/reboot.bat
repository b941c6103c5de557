@echo off
rem Run by Update_Self (File_Operate.Cmd) after the update zip is unpacked into newFile:
rem waits until the program has ended, copies newFile over the program folder and starts it again.
cd /d "%~dp0"
timeout /t 2 /nobreak >nul
xcopy "newFile\*" . /e /y /q >nul
start "" BradaVex.exe
