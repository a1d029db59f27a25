#!/bin/sh
# Stand-in for the installed server that the form inspects. Writes into Mono's registry the values
# that the form reads, and lays into the folder given (made if missing) the files that it opens,
# under the names that it builds for them on Linux: the drive root is empty there, so they are
# relative names that hold backslashes.
#   usage: layout.sh FOLDER
set -e
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1"
cd "$1"

key() { # a key under HKLM as Mono keeps it, then its values
    mkdir -p "/etc/mono/registry/LocalMachine/$1"
    printf '<values>%s</values>\n' "$2" > "/etc/mono/registry/LocalMachine/$1/values.xml"
}
key 'software/wow6432node/dentrix dental systems, inc./dentrix/general' \
    '<value name="Installed Version" type="string">15.1.312.1</value>'
key 'system/currentcontrolset/services/dentrixaceserver' \
    '<value name="Start" type="int">2</value><value name="ImagePath" type="string">C:\DENTRIX\Server Files\Faircom_bin\ctsrvr.exe</value>'

library() { # the data-access library, its FileDescription, then where it goes
    echo "[assembly: System.Reflection.AssemblyTitle(\"$1\")]" > DPDBAccess.cs
    mcs -nologo -t:library -out:DPDBAccess.dll DPDBAccess.cs
    rm DPDBAccess.cs
    mv DPDBAccess.dll "$2"
}
mkdir -p 'DENTRIX\Server Files\Faircom_bin\'
library 'DPDBAccess (32)' 'DENTRIX\Server Files\Faircom_bin\/DPDBAccess.dll'

printf '%s\n' 'Mon Aug 03 08:00:00 2026' ' - User# 00001  Windows 32bit Operating System' \
    'Mon Aug 03 09:00:00 2026' ' - User# 00001  Windows 64bit Operating System' > 'DENTRIX\DB\CTSTATUS.FCS'

printf '%s\n' '; Server configuration' \
    'SETENV JVM_LIB=..\Server Files\Faircom_bin\Java\jre6\bin\client\jvm.dll' \
    'SETENV JVM_CLASSPATH=..\Server Files\Faircom_bin\Java\jdk1_6_0_31\lib\tools.jar' \
    'BROADCAST_DATA          OTHERSERVER' > 'DENTRIX\Server Files\Faircom_bin\ctsrvr.cfg'
mkdir -p 'DENTRIX\Server Files\Faircom_bin\Java'
echo jre6 > 'DENTRIX\Server Files\Faircom_bin\Java/release'

cp "$here/java-package.sh" Java64.exe
cp "$here/java-package.sh" Java32.exe

# The update installer stands under the name that the form checks and, linked, under the one that
# Mono runs; it carries the 64-bit library.
mkdir -p 'Dentrix/Common/Installs/Dentrix G5.2' 'Dentrix\Common\Installs\'
cp "$here/update-installer.sh" 'Dentrix/Common/Installs/Dentrix G5.2/DTXG5_2.exe'
library 'DPDBAccess (64)' 'Dentrix/Common/Installs/Dentrix G5.2/DPDBAccess.dll'
ln -sf "$PWD/Dentrix/Common/Installs/Dentrix G5.2/DTXG5_2.exe" 'Dentrix\Common\Installs\/Dentrix G5.2\DTXG5_2.exe'
