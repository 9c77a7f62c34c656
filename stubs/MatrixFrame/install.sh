#!/usr/bin/env bash
# Stand-in for the MatrixFrame installation (the maker's program, not to be had here): writes the registry value
# HKLM\SOFTWARE\Matrix Software\MatrixFrame\2026\Settings\RootBin (Mono keeps HKLM under /etc/mono/registry) pointing
# at this folder, which holds the MxFrame.exe stand-in.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
chmod +x "$here/MxFrame.exe"
csharp -e "var k = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64).CreateSubKey(@\"SOFTWARE\\Matrix Software\\MatrixFrame\\2026\\Settings\"); k.SetValue(\"RootBin\", \"$here\"); k.Close();"
echo "MatrixFrame 2026 stand-in installed at $here"
