#!/usr/bin/env bash
# CloudPublish: bash cloudpublish.sh test | server [port] | example [port]
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)

# MariaDB running, with the database, its user and the schema
db() {
    if ! mariadb-admin ping >/dev/null 2>&1; then
        service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
        for i in $(seq 30); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
    fi
    mariadb -e "CREATE DATABASE IF NOT EXISTS cloudpublish CHARACTER SET utf8mb4;
        CREATE USER IF NOT EXISTS 'cloudpublish'@'127.0.0.1' IDENTIFIED BY 'cloudpublish';
        GRANT ALL ON cloudpublish.* TO 'cloudpublish'@'127.0.0.1';"
    mariadb cloudpublish < src/schema.sql
}

# FTP server for the client's downloads (the FtpHost, FtpUser and FtpPass settings), on 127.0.0.1:2121
ftp() {
    export CLOUDPUBLISH_FTP_ROOT=/tmp/cloudpublish-ftp
    mkdir -p "$CLOUDPUBLISH_FTP_ROOT"
    if ! (exec 3<>/dev/tcp/127.0.0.1/2121) 2>/dev/null; then
        /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -u cloudpublish -P cloudpublish \
            -d "$CLOUDPUBLISH_FTP_ROOT" >/dev/null 2>&1 &
        sleep 1
    fi
}

build() {
    dotnet build host/CloudPublish.Host.csproj -nologo -v q
    dotnet build tests/CloudPublish.Tests/CloudPublish.Tests.csproj -nologo -v q
}

case "${1:-}" in
    test)
        db; ftp; build
        mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
            tests/CloudPublish.Tests/bin/Debug/net48/CloudPublish.Tests.dll -noshadow
        ;;
    server)
        db; ftp; build
        exec mono web/bin/CloudPublish.Host.exe "${2:-8080}"
        ;;
    *)
        echo "usage: bash cloudpublish.sh test | server [port]" >&2; exit 2
        ;;
esac
